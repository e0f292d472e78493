-- VTSuite's database: tables, views and routines that 007 and 011 read and write, and the rows a
-- new installation needs. MariaDB's dialect, loaded into the database `vtsuite`.

CREATE TABLE GeneralParameter (
  GeneralParameterId VARCHAR(10) NOT NULL PRIMARY KEY,
  Description VARCHAR(255) NOT NULL DEFAULT '',
  Value VARCHAR(255) NOT NULL DEFAULT '',
  UpdateUser INT NOT NULL DEFAULT 1,
  UpdateDate DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3)
);

CREATE TABLE `Group` (
  GroupId INT AUTO_INCREMENT PRIMARY KEY,
  Description VARCHAR(100) NOT NULL,
  Status INT NOT NULL DEFAULT 1,
  QuotaType INT NOT NULL DEFAULT 0,
  FlagQuotaCopy INT NOT NULL DEFAULT 0, FlagQuotaEmail INT NOT NULL DEFAULT 0, FlagQuotaFtp INT NOT NULL DEFAULT 0,
  FlagQuotaFax INT NOT NULL DEFAULT 0, FlagQuotaPrint INT NOT NULL DEFAULT 0, FlagQuotaEco INT NOT NULL DEFAULT 0,
  TotalQuotaCopy INT NOT NULL DEFAULT 0, TotalQuotaEmail INT NOT NULL DEFAULT 0, TotalQuotaFtp INT NOT NULL DEFAULT 0,
  TotalQuotaFax INT NOT NULL DEFAULT 0, TotalQuotaPrint INT NOT NULL DEFAULT 0, TotalQuotaEco INT NOT NULL DEFAULT 0,
  FlagIlimitedCopy INT NOT NULL DEFAULT 0, FlagIlimitedEmail INT NOT NULL DEFAULT 0, FlagIlimitedFtp INT NOT NULL DEFAULT 0,
  FlagIlimitedFax INT NOT NULL DEFAULT 0, FlagIlimitedPrint INT NOT NULL DEFAULT 0, FlagIlimitedEco INT NOT NULL DEFAULT 0,
  FlagColorCopy INT NOT NULL DEFAULT 0, FlagColorPrint INT NOT NULL DEFAULT 0, FlagNeedPassword INT NOT NULL DEFAULT 1,
  CreateUser INT NOT NULL DEFAULT 1, CreateDate DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3),
  UpdateUser INT NOT NULL DEFAULT 1, UpdateDate DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3)
);

CREATE TABLE `User` (
  UserId INT AUTO_INCREMENT PRIMARY KEY,
  UserName VARCHAR(100) NOT NULL UNIQUE,
  Password VARCHAR(255) NOT NULL DEFAULT '',
  Name VARCHAR(100) NOT NULL DEFAULT '', Surname VARCHAR(100) NOT NULL DEFAULT '', Email VARCHAR(255) NOT NULL DEFAULT '',
  GroupId INT NOT NULL,
  UserType INT NOT NULL DEFAULT 1,
  Status INT NOT NULL DEFAULT 1,
  CardID VARCHAR(100) NOT NULL DEFAULT '', PinID VARCHAR(255) NOT NULL DEFAULT '',
  FlagCardID INT NOT NULL DEFAULT 0, FlagPinID INT NOT NULL DEFAULT 0,
  CanCopy INT NOT NULL DEFAULT 0, CanEmail INT NOT NULL DEFAULT 0, CanFtp INT NOT NULL DEFAULT 0,
  CanFax INT NOT NULL DEFAULT 0, CanPrint INT NOT NULL DEFAULT 0, CanEco INT NOT NULL DEFAULT 0,
  CurrentQuotaCopy INT NOT NULL DEFAULT 0, CurrentQuotaEmail INT NOT NULL DEFAULT 0, CurrentQuotaFtp INT NOT NULL DEFAULT 0,
  CurrentQuotaFax INT NOT NULL DEFAULT 0, CurrentQuotaPrint INT NOT NULL DEFAULT 0, CurrentQuotaEco INT NOT NULL DEFAULT 0,
  UsedQuotaCopy INT NOT NULL DEFAULT 0, UsedQuotaEmail INT NOT NULL DEFAULT 0, UsedQuotaFtp INT NOT NULL DEFAULT 0,
  UsedQuotaFax INT NOT NULL DEFAULT 0, UsedQuotaPrint INT NOT NULL DEFAULT 0, UsedQuotaEco INT NOT NULL DEFAULT 0,
  FlagIlimitedCopy INT NOT NULL DEFAULT 0, FlagIlimitedEmail INT NOT NULL DEFAULT 0, FlagIlimitedFtp INT NOT NULL DEFAULT 0,
  FlagIlimitedFax INT NOT NULL DEFAULT 0, FlagIlimitedPrint INT NOT NULL DEFAULT 0, FlagIlimitedEco INT NOT NULL DEFAULT 0,
  FlagColorCopy INT NOT NULL DEFAULT 0, FlagColorPrint INT NOT NULL DEFAULT 0, FlagNeedPassword INT NOT NULL DEFAULT 1,
  FlagAdministratorMFP INT NOT NULL DEFAULT 0,
  QuotaType INT NOT NULL DEFAULT 0, QuotaMonth INT NOT NULL DEFAULT 0, QuotaYear INT NOT NULL DEFAULT 0,
  CreateUser INT NOT NULL DEFAULT 1, CreateDate DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3),
  UpdateUser INT NOT NULL DEFAULT 1, UpdateDate DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3)
);

CREATE TABLE MFP (
  MFPId INT AUTO_INCREMENT PRIMARY KEY,
  Description VARCHAR(255) NOT NULL DEFAULT '',
  MacAddress VARCHAR(50) NOT NULL DEFAULT '',
  SerialNumber VARCHAR(100) NOT NULL DEFAULT '',
  FlagAuthenticationCard INT NULL, FlagAuthenticationPin INT NULL, FrameworkVersion INT NULL,
  Status INT NOT NULL DEFAULT 1,
  Model VARCHAR(100) NOT NULL DEFAULT '',
  IsColor INT NOT NULL DEFAULT 0,
  DiskSize VARCHAR(50) NOT NULL DEFAULT '',
  LastFunction VARCHAR(100) NOT NULL DEFAULT '',
  LastAccess DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3),
  IPHost VARCHAR(100) NULL,
  PrintBlank INT NULL, PrintColor INT NULL, PrintMono INT NULL, PickedPage INT NULL,
  ScanBlank INT NULL, ScanColor INT NULL, ScanMono INT NULL, FaxBlank INT NULL, FaxColor INT NULL, FaxMono INT NULL,
  CreateUser INT NOT NULL DEFAULT 1, CreateDate DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3),
  UpdateUser INT NOT NULL DEFAULT 1, UpdateDate DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3)
);

CREATE TABLE MFPAccess (
  GroupId INT NOT NULL,
  MFPId INT NOT NULL,
  PRIMARY KEY (GroupId, MFPId)
);

CREATE TABLE MFPStats (
  MFPStatsId INT AUTO_INCREMENT PRIMARY KEY,
  MFPId INT NOT NULL, DateStats DATETIME(3) NOT NULL,
  PrintBlank INT, PrintColor INT, PrintMono INT, PickedPage INT,
  ScanBlank INT, ScanColor INT, ScanMono INT, FaxBlank INT, FaxColor INT, FaxMono INT
);

CREATE TABLE `Transaction` (
  TransactionId INT AUTO_INCREMENT PRIMARY KEY,
  UserId INT NOT NULL, GroupId INT NOT NULL, MFPId INT NOT NULL,
  Operation INT NOT NULL,
  Quantity INT NOT NULL DEFAULT 0,
  Color INT NOT NULL DEFAULT 0,
  Duplex INT NULL,
  OperativeInf VARCHAR(1000) NOT NULL DEFAULT '',
  DateOperation DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3),
  JobId BIGINT NOT NULL DEFAULT 0,
  JobName VARCHAR(255) NOT NULL DEFAULT '', JobType VARCHAR(50) NOT NULL DEFAULT '',
  ClientAddress VARCHAR(100) NOT NULL DEFAULT '', QueueName VARCHAR(100) NOT NULL DEFAULT ''
);

CREATE TABLE SizePage (
  SizePageId INT AUTO_INCREMENT PRIMARY KEY,
  TransactionId INT NOT NULL, JobId BIGINT NOT NULL, UserId INT NOT NULL, MFPId INT NOT NULL,
  Kind VARCHAR(50) NOT NULL, Value VARCHAR(100) NOT NULL,
  DateRegister DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3)
);

CREATE TABLE DetailsPage (
  DetailsPageId INT AUTO_INCREMENT PRIMARY KEY,
  TransactionId INT NOT NULL, JobId BIGINT NOT NULL, UserId INT NOT NULL, GroupId INT NOT NULL, MFPId INT NOT NULL,
  PageId INT NOT NULL, Category INT NOT NULL, JobType VARCHAR(50) NOT NULL DEFAULT '',
  PctTotal DECIMAL(9,2) NOT NULL DEFAULT 0, PctBlack DECIMAL(9,2) NOT NULL DEFAULT 0, PctYellow DECIMAL(9,2) NOT NULL DEFAULT 0,
  PctCyan DECIMAL(9,2) NOT NULL DEFAULT 0, PctMagenta DECIMAL(9,2) NOT NULL DEFAULT 0
);

CREATE TABLE Counter (
  CounterId INT AUTO_INCREMENT PRIMARY KEY,
  MFPId INT NOT NULL, TransactionId INT NOT NULL,
  pSpicked INT, PrintBlank INT, PrintMono INT, PrintColor INT, ScanBlank INT, ScanMono INT, ScanColor INT,
  DateRegister DATETIME(3) NOT NULL
);

CREATE TABLE Cartridge (
  CartridgeId INT AUTO_INCREMENT PRIMARY KEY,
  MfpId INT NOT NULL, Color VARCHAR(50) NOT NULL, SerialNumber VARCHAR(100) NOT NULL,
  Yield DECIMAL(18,2) NOT NULL, DateInstalled DATETIME(3) NOT NULL
);

-- One row a printer, filled by load_total_mfp for LoadDataTotal.
CREATE TABLE tmp_total (
  mfpdesc VARCHAR(255), suma INT,
  mcateg_1 INT, mcateg_2 INT, mcateg_3 INT, mcateg_4 INT,
  ccateg_1 INT, ccateg_2 INT, ccateg_3 INT, ccateg_4 INT,
  INIprintmono INT, INIprintcolor INT, INIdate DATETIME(3),
  FINprintmono INT, FINprintcolor INT, FINdate DATETIME(3)
);

-- A page's colour details with its transaction, user, printer and category (C00n parameter).
CREATE VIEW DetailsColor AS
  SELECT t.TransactionId, t.UserId, t.GroupId, t.MFPId, t.Operation, t.Quantity, t.Color, t.OperativeInf, t.DateOperation,
         u.UserName, m.Description, d.PageId, d.Category, d.PctTotal, d.PctBlack, d.PctYellow, d.PctCyan, d.PctMagenta,
         p.Description AS Catinfo, p.Value AS Value
  FROM `Transaction` t
  JOIN DetailsPage d ON d.TransactionId = t.TransactionId
  JOIN `User` u ON u.UserId = t.UserId
  JOIN MFP m ON m.MFPId = t.MFPId
  LEFT JOIN GeneralParameter p ON p.GeneralParameterId = CONCAT('C00', d.Category);

DELIMITER //
-- Totals a printer for the filters of LoadDataTotal: pages, pages by category and colour, and the
-- first and last counters of the period. 0 (10 for the operation, -1 for the group) means any.
CREATE PROCEDURE load_total_mfp(IN pUserId INT, IN pMFPId INT, IN pGroupId INT, IN pOperation INT,
                                IN pFrom VARCHAR(8), IN pTo VARCHAR(8), IN pFlag INT)
BEGIN
  DELETE FROM tmp_total;
  INSERT INTO tmp_total
  SELECT m.Description, s.suma, s.m1, s.m2, s.m3, s.m4, s.c1, s.c2, s.c3, s.c4,
         i.PrintMono, i.PrintColor, i.DateRegister, f.PrintMono, f.PrintColor, f.DateRegister
  FROM (SELECT t.MFPId, SUM(t.Quantity) suma,
               SUM(IF(t.Color = 0, IFNULL(d.k1, 0), 0)) m1, SUM(IF(t.Color = 0, IFNULL(d.k2, 0), 0)) m2,
               SUM(IF(t.Color = 0, IFNULL(d.k3, 0), 0)) m3, SUM(IF(t.Color = 0, IFNULL(d.k4, 0), 0)) m4,
               SUM(IF(t.Color <> 0, IFNULL(d.k1, 0), 0)) c1, SUM(IF(t.Color <> 0, IFNULL(d.k2, 0), 0)) c2,
               SUM(IF(t.Color <> 0, IFNULL(d.k3, 0), 0)) c3, SUM(IF(t.Color <> 0, IFNULL(d.k4, 0), 0)) c4
        FROM `Transaction` t
        LEFT JOIN (SELECT TransactionId, SUM(Category = 1) k1, SUM(Category = 2) k2, SUM(Category = 3) k3, SUM(Category = 4) k4
                   FROM DetailsPage GROUP BY TransactionId) d ON d.TransactionId = t.TransactionId
        WHERE (t.UserId = pUserId OR pUserId = 0) AND (t.MFPId = pMFPId OR pMFPId = 0) AND (t.GroupId = pGroupId OR pGroupId = -1)
          AND (t.Operation = pOperation OR pOperation = 10) AND t.DateOperation > pFrom AND t.DateOperation < pTo AND t.Quantity > 0
        GROUP BY t.MFPId) s
  JOIN MFP m ON m.MFPId = s.MFPId
  LEFT JOIN Counter i ON i.CounterId = (SELECT c.CounterId FROM Counter c WHERE c.MFPId = s.MFPId AND c.DateRegister > pFrom
                                        AND c.DateRegister < pTo ORDER BY c.DateRegister, c.CounterId LIMIT 1)
  LEFT JOIN Counter f ON f.CounterId = (SELECT c.CounterId FROM Counter c WHERE c.MFPId = s.MFPId AND c.DateRegister > pFrom
                                        AND c.DateRegister < pTo ORDER BY c.DateRegister DESC, c.CounterId DESC LIMIT 1);
END//
DELIMITER ;

-- Duplex of a job written before the Duplex column: the "Duplex=" entry of its operative information.
CREATE FUNCTION dbo.GetDuplex(info VARCHAR(1000)) RETURNS VARCHAR(3) DETERMINISTIC
  RETURN IF(LOCATE('DUPLEX=1', UPPER(info)) > 0 OR LOCATE('DUPLEX=YES', UPPER(info)) > 0, 'Yes', 'No');

-- The rows a new installation needs: the administrator's group and user (id 1), and the general parameters.
INSERT INTO `Group` (GroupId, Description, FlagQuotaCopy, FlagQuotaEmail, FlagQuotaFtp, FlagQuotaFax, FlagQuotaPrint, FlagQuotaEco,
                     FlagIlimitedCopy, FlagIlimitedEmail, FlagIlimitedFtp, FlagIlimitedFax, FlagIlimitedPrint, FlagIlimitedEco, FlagColorCopy, FlagColorPrint)
  VALUES (1, 'Administrators', 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
INSERT INTO GeneralParameter (GeneralParameterId, Description, Value) VALUES
  ('P003', 'Save information on the printer: copy', '1'),
  ('P004', 'Save information on the printer: fax', '1'),
  ('P005', 'Save information on the printer: FTP', '1'),
  ('P006', 'Save information on the printer: e-mail', '1'),
  ('P007', 'Save information on the printer: print', '1'),
  ('P008', 'Save information on the printer: eco copy', '1'),
  ('P010', 'Network users: send the domains to the printers (1 yes, 0 no)', '1'),
  ('P011', 'Network domains offered to the printers', ''),
  ('M000', 'Mail active (1 yes, 0 no)', '1'),
  ('M001', 'Mail sender address', 'vtsuite@localhost'),
  ('M002', 'Mail sender name', 'VTSuite'),
  ('M003', 'Mail body', 'User $USER on $MACHINE ($MAC): quota $CURRENTQUOTA, used $USEDQUOTA.'),
  ('M004', 'SMTP over SSL (1 yes, 0 no)', '0'),
  ('M005', 'SMTP server', '127.0.0.1'),
  ('M006', 'SMTP port', '2525'),
  ('M007', 'Send the mail to the user (1 yes, 0 no)', '1'),
  ('M008', 'Send a copy to the administrator (1 yes, 0 no)', '1'),
  ('M009', 'SMTP user', ''),
  ('M010', 'SMTP password', ''),
  ('M011', 'Mail subject', 'Scan from $MACHINE'),
  ('C001', 'Coverage category 1: up to this percentage', '5'),
  ('C002', 'Coverage category 2: up to this percentage', '15'),
  ('C003', 'Coverage category 3: up to this percentage', '30'),
  ('C004', 'Coverage category 4: up to this percentage', '100'),
  ('MAX0', 'Most records a list shows', '100');
