-- Stand-in for SQL Server's built-ins that MariaDB lacks, loaded into the application's database
-- (part of the SQL Server stand-in, with stubs/OleDb).
DELIMITER //
CREATE FUNCTION getdate() RETURNS DATETIME(3) NOT DETERMINISTIC RETURN NOW(3)//
CREATE FUNCTION ISNUMERIC(v VARCHAR(255)) RETURNS INT DETERMINISTIC
  RETURN IF(v REGEXP '^[[:space:]]*[-+]?([0-9]+[.]?[0-9]*|[.][0-9]+)([eE][-+]?[0-9]+)?[[:space:]]*$', 1, 0)//
DELIMITER ;
