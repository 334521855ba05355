/* Stand-in for the Microsoft Access ODBC driver, which cannot be had on Linux.
 * Registered with unixODBC as "Microsoft Access Driver (*.mdb)"; it renames the Access key
 * Dbq= to SQLite's Database= when connecting and hands everything else on to SQLite's ODBC
 * driver (libsqlite3odbc.so, linked as DT_NEEDED so unixODBC finds its other functions).
 * A "project file" is then an SQLite database file named *.mdb. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <string.h>
#include <strings.h>
#include <sql.h>
#include <sqlext.h>

typedef SQLRETURN (*connect_fn)(SQLHDBC, SQLHWND, SQLCHAR *, SQLSMALLINT, SQLCHAR *,
                                SQLSMALLINT, SQLSMALLINT *, SQLUSMALLINT);

SQLRETURN SQLDriverConnect(SQLHDBC dbc, SQLHWND hwnd, SQLCHAR *in, SQLSMALLINT inlen, SQLCHAR *out,
                           SQLSMALLINT outmax, SQLSMALLINT *outlen, SQLUSMALLINT completion)
{
    connect_fn next = (connect_fn)dlsym(RTLD_NEXT, "SQLDriverConnect");
    size_t len = inlen == SQL_NTS ? strlen((char *)in) : (size_t)inlen;
    char conn[len * 3 + 1], *out_p = conn;
    for (size_t i = 0; i < len; i++) {
        if ((i == 0 || in[i - 1] == ';') && strncasecmp((char *)in + i, "Dbq=", 4) == 0) {
            memcpy(out_p, "Database=", 9);
            out_p += 9;
            i += 3;
        } else {
            *out_p++ = (char)in[i];
        }
    }
    *out_p = '\0';
    return next(dbc, hwnd, (SQLCHAR *)conn, SQL_NTS, out, outmax, outlen, completion);
}
