// Stand-in for Npgsql 2.x's large-object classes (NpgsqlTypes.LargeObjectManager and
// LargeObject), which no served Npgsql version has. Only the members that Npg calls are here;
// each hands on to Npgsql 4's NpgsqlLargeObjectManager and NpgsqlLargeObjectStream.
using Npgsql;

namespace NpgsqlTypes
{
    public class LargeObjectManager
    {
        public const int READ = 0x00040000;
        public const int READWRITE = 0x00060000;

        private readonly NpgsqlLargeObjectManager _manager;

        public LargeObjectManager(NpgsqlConnection connection)
        {
            _manager = new NpgsqlLargeObjectManager(connection);
        }

        /// <summary>
        /// This stub ignores mode and calls NpgsqlLargeObjectManager.Create() without it, unlike
        /// Npgsql 2.x, which passes mode on to lo_creat.
        /// </summary>
        public int Create(int mode)
        {
            return (int)_manager.Create();
        }

        public LargeObject Open(int oid, int mode)
        {
            return new LargeObject(mode == READ ? _manager.OpenRead((uint)oid) : _manager.OpenReadWrite((uint)oid));
        }

        public void Delete(int oid)
        {
            _manager.Unlink((uint)oid);
        }
    }

    public class LargeObject
    {
        private readonly NpgsqlLargeObjectStream _stream;

        internal LargeObject(NpgsqlLargeObjectStream stream)
        {
            _stream = stream;
        }

        public int Size()
        {
            return (int)_stream.Length;
        }

        public byte[] Read(int length)
        {
            byte[] buffer = new byte[length];
            int read = 0;
            while (read < length)
            {
                int n = _stream.Read(buffer, read, length - read);
                if (n == 0) break;
                read += n;
            }
            return buffer;
        }

        public void Write(byte[] data)
        {
            _stream.Write(data, 0, data.Length);
        }

        public void Close()
        {
            _stream.Close();
        }
    }
}
