-- Stand-in for Microsoft SQL Server: seed of the Tango company database empresa_ejemplo_v3 (SQLite dialect).
CREATE TABLE GVA14 ( -- clientes
    ID_GVA14 INTEGER PRIMARY KEY AUTOINCREMENT,
    COD_CLIENT nvarchar(6) COLLATE NOCASE,
    RAZON_SOCI nvarchar(60) COLLATE NOCASE,
    CUIT nvarchar(20),
    FECHA_ALTA datetime
);
INSERT INTO GVA14 (COD_CLIENT, RAZON_SOCI, CUIT, FECHA_ALTA) VALUES
    ('000001', 'Cliente Uno S.A.', '30-11111111-1', '2023-01-15 00:00:00.000'),
    ('000002', 'Cliente Dos S.R.L.', '30-22222222-2', '2023-06-01 00:00:00.000');

CREATE TABLE STA11 ( -- articulos
    ID_STA11 INTEGER PRIMARY KEY AUTOINCREMENT,
    COD_ARTICU nvarchar(15) COLLATE NOCASE,
    DESCRIPCIO nvarchar(50) COLLATE NOCASE,
    PRECIO float,
    USA_ESC bit NOT NULL DEFAULT 0
);
INSERT INTO STA11 (COD_ARTICU, DESCRIPCIO, PRECIO, USA_ESC) VALUES
    ('ART001', 'Articulo de ejemplo', 1250.5, 0),
    ('ART002', 'Otro articulo', 99.99, 1);
