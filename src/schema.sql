-- Target and project management structures that dp reads and writes, in their plainest
-- working form: only the schemas, tables and columns that the program names.
CREATE SCHEMA IF NOT EXISTS nfi_data;
CREATE SCHEMA IF NOT EXISTS lookup_tables;
CREATE SCHEMA IF NOT EXISTS stage;

CREATE TABLE IF NOT EXISTS nfi_data.plot (
    id_plot integer PRIMARY KEY,
    pname   varchar
);

CREATE TABLE IF NOT EXISTS nfi_data.soil (
    id_plot    integer PRIMARY KEY REFERENCES nfi_data.plot (id_plot) ON DELETE CASCADE,
    sond_photo oid
);

CREATE TABLE IF NOT EXISTS stage.batch_metadata (
    id           integer PRIMARY KEY,
    project_file varchar,
    binary_data  oid
);

CREATE TABLE IF NOT EXISTS stage.plot_metadata (
    id_plot       integer PRIMARY KEY,
    pname         varchar,
    id_batch      integer REFERENCES stage.batch_metadata (id),
    data_validity boolean
);
