-- Stand-in for Microsoft SQL Server: seed of database DICCIONARIO, the Tango dictionary (SQLite dialect).
-- Text columns compare case-insensitively, as under SQL Server's CI collation.
CREATE TABLE Server (
    IDServer int PRIMARY KEY,
    NombreServer nvarchar(100) COLLATE NOCASE,
    DBMS char(1) COLLATE NOCASE           -- 'S' = SQL Server
);
INSERT INTO Server (IDServer, NombreServer, DBMS) VALUES
    (1, '127.0.0.1,14330', 'S'),
    (2, 'PSQLSRV01', 'P');

CREATE TABLE empresa (
    IDEmpresa INTEGER PRIMARY KEY AUTOINCREMENT,
    NombreEmpresa nvarchar(60) COLLATE NOCASE,
    NombreBD nvarchar(60) COLLATE NOCASE,
    IDServer int,
    UsuarioBD nvarchar(30) COLLATE NOCASE,
    Habilita char(1) COLLATE NOCASE,      -- 'S' / 'N'
    TipoBD nvarchar(10) COLLATE NOCASE    -- 'MSSQL', ...
);
INSERT INTO empresa (NombreEmpresa, NombreBD, IDServer, UsuarioBD, Habilita, TipoBD) VALUES
    ('Empresa Ejemplo', 'empresa_ejemplo_v3', 1, 'usuario_ejemplo', 'S', 'MSSQL'),
    ('Distribuidora del Sur', 'distribuidora_sur', 1, 'usuario_sur', 'S', 'MSSQL'),
    ('Comercial Norte', 'comercial_norte', 1, 'usuario_norte', 'S', 'MSSQL'),
    ('Empresa Deshabilitada', 'empresa_deshabilitada', 1, 'usuario_desh', 'N', 'MSSQL'),
    ('Empresa Pervasive', 'empresa_pervasive', 1, 'usuario_psql', 'S', 'PSQL'),
    ('Empresa Otro Motor', 'empresa_otro_motor', 2, 'usuario_otro', 'S', 'MSSQL');

CREATE TABLE BA_Empresa (
    id INTEGER PRIMARY KEY AUTOINCREMENT, -- identity
    nombre nvarchar(100) COLLATE NOCASE,
    conectar bit NOT NULL DEFAULT 0,
    integrada bit NOT NULL DEFAULT 0,
    nombreBD nvarchar(100) COLLATE NOCASE,
    idServer int,
    server nvarchar(100) COLLATE NOCASE,
    usuario nvarchar(100) COLLATE NOCASE,
    password nvarchar(100) COLLATE NOCASE NULL
);

CREATE TABLE BA_Usuario (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Usuario nvarchar(50) COLLATE NOCASE,
    Clave nvarchar(50),
    Nombre nvarchar(100) COLLATE NOCASE,
    Habilitado bit,
    Administrador bit
);
INSERT INTO BA_Usuario (Usuario, Clave, Nombre, Habilitado, Administrador) VALUES
    ('admin', 'admin', 'Administrador', 1, 1),
    ('operador', 'operador', 'Operador', 1, 0);
