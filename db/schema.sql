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

-- Users: loaded by id, name, card or PIN (pKey names the column), listed by a part of the name,
-- saved (pCreate 1 inserts a new row, 0 updates pUserId), deleted, checked for a value that
-- another user already has, and their password set.
CREATE VIEW UserView AS
  SELECT u.*, g.Description AS GroupDescription,
         IFNULL(c.UserName, 'DELETED') AS CreateUserName, IFNULL(m.UserName, 'DELETED') AS UpdateUserName
  FROM `User` u
  LEFT JOIN `Group` g ON g.GroupId = u.GroupId
  LEFT JOIN `User` c ON c.UserId = u.CreateUser
  LEFT JOIN `User` m ON m.UserId = u.UpdateUser;

DELIMITER //
CREATE PROCEDURE user_load(IN pKey VARCHAR(20), IN pValue VARCHAR(255))
  SELECT * FROM UserView
  WHERE (pKey = 'UserId' AND UserId = pValue) OR (pKey = 'UserName' AND UserName = pValue)
     OR (pKey = 'CardID' AND CardID = pValue AND pValue <> '') OR (pKey = 'PinID' AND PinID = pValue AND pValue <> '')//
CREATE PROCEDURE users_load(IN pFilter VARCHAR(100))
  SELECT * FROM UserView WHERE UserName LIKE CONCAT('%', pFilter, '%') ORDER BY UserName//
CREATE PROCEDURE user_exists(IN pKey VARCHAR(20), IN pValue VARCHAR(255), IN pUserId INT)
  SELECT COUNT(*) FROM `User`
  WHERE UserId <> pUserId AND ((pKey = 'UserName' AND UserName = pValue)
     OR (pKey = 'CardID' AND CardID = pValue) OR (pKey = 'PinID' AND PinID = pValue))//
CREATE PROCEDURE user_save(IN pCreate INT, IN pUserId INT,
  IN pUserName VARCHAR(100),
  IN pPassword VARCHAR(255),
  IN pName VARCHAR(100),
  IN pSurname VARCHAR(100),
  IN pEmail VARCHAR(255),
  IN pGroupId INT,
  IN pUserType INT,
  IN pStatus INT,
  IN pCardID VARCHAR(100),
  IN pPinID VARCHAR(255),
  IN pFlagCardID INT,
  IN pFlagPinID INT,
  IN pCanCopy INT,
  IN pCanEmail INT,
  IN pCanFtp INT,
  IN pCanFax INT,
  IN pCanPrint INT,
  IN pCanEco INT,
  IN pCurrentQuotaCopy INT,
  IN pCurrentQuotaEmail INT,
  IN pCurrentQuotaFtp INT,
  IN pCurrentQuotaFax INT,
  IN pCurrentQuotaPrint INT,
  IN pCurrentQuotaEco INT,
  IN pUsedQuotaCopy INT,
  IN pUsedQuotaEmail INT,
  IN pUsedQuotaFtp INT,
  IN pUsedQuotaFax INT,
  IN pUsedQuotaPrint INT,
  IN pUsedQuotaEco INT,
  IN pFlagIlimitedCopy INT,
  IN pFlagIlimitedEmail INT,
  IN pFlagIlimitedFtp INT,
  IN pFlagIlimitedFax INT,
  IN pFlagIlimitedPrint INT,
  IN pFlagIlimitedEco INT,
  IN pFlagColorCopy INT,
  IN pFlagColorPrint INT,
  IN pFlagNeedPassword INT,
  IN pFlagAdministratorMFP INT,
  IN pQuotaType INT,
  IN pQuotaMonth INT,
  IN pQuotaYear INT,
  IN pUpdateUser INT)
BEGIN
  IF pCreate = 1 THEN
    INSERT INTO `User` (UserName, Password, Name, Surname, Email, GroupId, UserType, Status, CardID, PinID, FlagCardID, FlagPinID, CanCopy, CanEmail, CanFtp, CanFax, CanPrint, CanEco, CurrentQuotaCopy, CurrentQuotaEmail, CurrentQuotaFtp, CurrentQuotaFax, CurrentQuotaPrint, CurrentQuotaEco, UsedQuotaCopy, UsedQuotaEmail, UsedQuotaFtp, UsedQuotaFax, UsedQuotaPrint, UsedQuotaEco, FlagIlimitedCopy, FlagIlimitedEmail, FlagIlimitedFtp, FlagIlimitedFax, FlagIlimitedPrint, FlagIlimitedEco, FlagColorCopy, FlagColorPrint, FlagNeedPassword, FlagAdministratorMFP, QuotaType, QuotaMonth, QuotaYear, CreateUser, CreateDate, UpdateUser, UpdateDate)
      VALUES (pUserName, pPassword, pName, pSurname, pEmail, pGroupId, pUserType, pStatus, pCardID, pPinID, pFlagCardID, pFlagPinID, pCanCopy, pCanEmail, pCanFtp, pCanFax, pCanPrint, pCanEco, pCurrentQuotaCopy, pCurrentQuotaEmail, pCurrentQuotaFtp, pCurrentQuotaFax, pCurrentQuotaPrint, pCurrentQuotaEco, pUsedQuotaCopy, pUsedQuotaEmail, pUsedQuotaFtp, pUsedQuotaFax, pUsedQuotaPrint, pUsedQuotaEco, pFlagIlimitedCopy, pFlagIlimitedEmail, pFlagIlimitedFtp, pFlagIlimitedFax, pFlagIlimitedPrint, pFlagIlimitedEco, pFlagColorCopy, pFlagColorPrint, pFlagNeedPassword, pFlagAdministratorMFP, pQuotaType, pQuotaMonth, pQuotaYear, pUpdateUser, NOW(3), pUpdateUser, NOW(3));
    SELECT LAST_INSERT_ID() AS UserId;
  ELSE
    UPDATE `User` SET
      UserName = pUserName,
      Password = pPassword,
      Name = pName,
      Surname = pSurname,
      Email = pEmail,
      GroupId = pGroupId,
      UserType = pUserType,
      Status = pStatus,
      CardID = pCardID,
      PinID = pPinID,
      FlagCardID = pFlagCardID,
      FlagPinID = pFlagPinID,
      CanCopy = pCanCopy,
      CanEmail = pCanEmail,
      CanFtp = pCanFtp,
      CanFax = pCanFax,
      CanPrint = pCanPrint,
      CanEco = pCanEco,
      CurrentQuotaCopy = pCurrentQuotaCopy,
      CurrentQuotaEmail = pCurrentQuotaEmail,
      CurrentQuotaFtp = pCurrentQuotaFtp,
      CurrentQuotaFax = pCurrentQuotaFax,
      CurrentQuotaPrint = pCurrentQuotaPrint,
      CurrentQuotaEco = pCurrentQuotaEco,
      UsedQuotaCopy = pUsedQuotaCopy,
      UsedQuotaEmail = pUsedQuotaEmail,
      UsedQuotaFtp = pUsedQuotaFtp,
      UsedQuotaFax = pUsedQuotaFax,
      UsedQuotaPrint = pUsedQuotaPrint,
      UsedQuotaEco = pUsedQuotaEco,
      FlagIlimitedCopy = pFlagIlimitedCopy,
      FlagIlimitedEmail = pFlagIlimitedEmail,
      FlagIlimitedFtp = pFlagIlimitedFtp,
      FlagIlimitedFax = pFlagIlimitedFax,
      FlagIlimitedPrint = pFlagIlimitedPrint,
      FlagIlimitedEco = pFlagIlimitedEco,
      FlagColorCopy = pFlagColorCopy,
      FlagColorPrint = pFlagColorPrint,
      FlagNeedPassword = pFlagNeedPassword,
      FlagAdministratorMFP = pFlagAdministratorMFP,
      QuotaType = pQuotaType,
      QuotaMonth = pQuotaMonth,
      QuotaYear = pQuotaYear,
      UpdateUser = pUpdateUser, UpdateDate = NOW(3)
    WHERE UserId = pUserId;
    SELECT ROW_COUNT() AS UserId;
  END IF;
END//
CREATE PROCEDURE user_set_password(IN pUserId INT, IN pPassword VARCHAR(255), IN pUpdateUser INT)
BEGIN
  UPDATE `User` SET Password = pPassword, UpdateUser = pUpdateUser, UpdateDate = NOW(3) WHERE UserId = pUserId;
  SELECT ROW_COUNT();
END//
CREATE PROCEDURE user_delete(IN pUserId INT)
BEGIN
  DELETE FROM `User` WHERE UserId = pUserId;
  SELECT ROW_COUNT();
END//

-- Groups: listed by a part of the description; their rights copied to their users.
CREATE PROCEDURE groups_load(IN pFilter VARCHAR(100))
  SELECT * FROM `Group` WHERE Description LIKE CONCAT('%', pFilter, '%') ORDER BY Description//
CREATE PROCEDURE groups_update_permission()
BEGIN
  UPDATE `User` u JOIN `Group` g ON g.GroupId = u.GroupId SET
    u.CanCopy = g.FlagQuotaCopy, u.CanEmail = g.FlagQuotaEmail, u.CanFtp = g.FlagQuotaFtp,
    u.CanFax = g.FlagQuotaFax, u.CanPrint = g.FlagQuotaPrint, u.CanEco = g.FlagQuotaEco,
    u.FlagIlimitedCopy = g.FlagIlimitedCopy, u.FlagIlimitedEmail = g.FlagIlimitedEmail, u.FlagIlimitedFtp = g.FlagIlimitedFtp,
    u.FlagIlimitedFax = g.FlagIlimitedFax, u.FlagIlimitedPrint = g.FlagIlimitedPrint, u.FlagIlimitedEco = g.FlagIlimitedEco,
    u.FlagColorCopy = g.FlagColorCopy, u.FlagColorPrint = g.FlagColorPrint, u.FlagNeedPassword = g.FlagNeedPassword,
    u.QuotaType = g.QuotaType;
  SELECT ROW_COUNT();
END//
DELIMITER ;

-- Groups: saved (pCreate 1 inserts a new row, 0 updates pGroupId) and deleted while no user
-- belongs to them.
DELIMITER //
CREATE PROCEDURE group_save(IN pCreate INT, IN pGroupId INT,
  IN pDescription VARCHAR(100),
  IN pStatus INT,
  IN pQuotaType INT,
  IN pFlagQuotaCopy INT,
  IN pFlagQuotaEmail INT,
  IN pFlagQuotaFtp INT,
  IN pFlagQuotaFax INT,
  IN pFlagQuotaPrint INT,
  IN pFlagQuotaEco INT,
  IN pTotalQuotaCopy INT,
  IN pTotalQuotaEmail INT,
  IN pTotalQuotaFtp INT,
  IN pTotalQuotaFax INT,
  IN pTotalQuotaPrint INT,
  IN pTotalQuotaEco INT,
  IN pFlagIlimitedCopy INT,
  IN pFlagIlimitedEmail INT,
  IN pFlagIlimitedFtp INT,
  IN pFlagIlimitedFax INT,
  IN pFlagIlimitedPrint INT,
  IN pFlagIlimitedEco INT,
  IN pFlagColorCopy INT,
  IN pFlagColorPrint INT,
  IN pFlagNeedPassword INT,
  IN pUpdateUser INT)
BEGIN
  IF pCreate = 1 THEN
    INSERT INTO `Group` (Description, Status, QuotaType, FlagQuotaCopy, FlagQuotaEmail, FlagQuotaFtp, FlagQuotaFax, FlagQuotaPrint, FlagQuotaEco, TotalQuotaCopy, TotalQuotaEmail, TotalQuotaFtp, TotalQuotaFax, TotalQuotaPrint, TotalQuotaEco, FlagIlimitedCopy, FlagIlimitedEmail, FlagIlimitedFtp, FlagIlimitedFax, FlagIlimitedPrint, FlagIlimitedEco, FlagColorCopy, FlagColorPrint, FlagNeedPassword, CreateUser, CreateDate, UpdateUser, UpdateDate)
      VALUES (pDescription, pStatus, pQuotaType, pFlagQuotaCopy, pFlagQuotaEmail, pFlagQuotaFtp, pFlagQuotaFax, pFlagQuotaPrint, pFlagQuotaEco, pTotalQuotaCopy, pTotalQuotaEmail, pTotalQuotaFtp, pTotalQuotaFax, pTotalQuotaPrint, pTotalQuotaEco, pFlagIlimitedCopy, pFlagIlimitedEmail, pFlagIlimitedFtp, pFlagIlimitedFax, pFlagIlimitedPrint, pFlagIlimitedEco, pFlagColorCopy, pFlagColorPrint, pFlagNeedPassword, pUpdateUser, NOW(3), pUpdateUser, NOW(3));
    SELECT LAST_INSERT_ID() AS GroupId;
  ELSE
    UPDATE `Group` SET Description = pDescription, Status = pStatus, QuotaType = pQuotaType, FlagQuotaCopy = pFlagQuotaCopy, FlagQuotaEmail = pFlagQuotaEmail, FlagQuotaFtp = pFlagQuotaFtp, FlagQuotaFax = pFlagQuotaFax, FlagQuotaPrint = pFlagQuotaPrint, FlagQuotaEco = pFlagQuotaEco, TotalQuotaCopy = pTotalQuotaCopy, TotalQuotaEmail = pTotalQuotaEmail, TotalQuotaFtp = pTotalQuotaFtp, TotalQuotaFax = pTotalQuotaFax, TotalQuotaPrint = pTotalQuotaPrint, TotalQuotaEco = pTotalQuotaEco, FlagIlimitedCopy = pFlagIlimitedCopy, FlagIlimitedEmail = pFlagIlimitedEmail, FlagIlimitedFtp = pFlagIlimitedFtp, FlagIlimitedFax = pFlagIlimitedFax, FlagIlimitedPrint = pFlagIlimitedPrint, FlagIlimitedEco = pFlagIlimitedEco, FlagColorCopy = pFlagColorCopy, FlagColorPrint = pFlagColorPrint, FlagNeedPassword = pFlagNeedPassword, UpdateUser = pUpdateUser, UpdateDate = NOW(3) WHERE GroupId = pGroupId;
    SELECT ROW_COUNT() AS GroupId;
  END IF;
END//
CREATE PROCEDURE group_delete(IN pGroupId INT)
BEGIN
  DELETE FROM `Group` WHERE GroupId = pGroupId AND NOT EXISTS (SELECT 1 FROM `User` WHERE GroupId = pGroupId);
  SELECT ROW_COUNT();
END//
DELIMITER ;

-- Quotas: a use of a function is added to the user's used quota (to the print quota with the
-- UNIQUE quota type) and written as a Transaction row, whose id answers; a print job's
-- transaction is found again for its page sizes and page details.
DELIMITER //
CREATE PROCEDURE quota_use(IN pUserId INT, IN pGroupId INT, IN pMFPId INT, IN pOperation INT, IN pQuantity INT, IN pUnique INT,
                           IN pColor INT, IN pDuplex INT, IN pOperativeInf VARCHAR(1000), IN pJobId BIGINT, IN pJobName VARCHAR(255),
                           IN pJobType VARCHAR(50), IN pClientAddress VARCHAR(100), IN pQueueName VARCHAR(100))
BEGIN
  SET @kind = IF(pUnique = 1, 4, pOperation);
  UPDATE `User` SET UsedQuotaCopy = UsedQuotaCopy + IF(@kind = 0, pQuantity, 0), UsedQuotaEmail = UsedQuotaEmail + IF(@kind = 1, pQuantity, 0),
         UsedQuotaFtp = UsedQuotaFtp + IF(@kind = 2, pQuantity, 0), UsedQuotaFax = UsedQuotaFax + IF(@kind = 3, pQuantity, 0),
         UsedQuotaPrint = UsedQuotaPrint + IF(@kind = 4, pQuantity, 0), UsedQuotaEco = UsedQuotaEco + IF(@kind = 5, pQuantity, 0)
  WHERE UserId = pUserId;
  INSERT INTO `Transaction` (UserId, GroupId, MFPId, Operation, Quantity, Color, Duplex, OperativeInf, DateOperation, JobId, JobName, JobType, ClientAddress, QueueName)
    VALUES (pUserId, pGroupId, pMFPId, pOperation, pQuantity, pColor, IF(pDuplex < 0, NULL, pDuplex), pOperativeInf, NOW(3), pJobId, pJobName, pJobType, pClientAddress, pQueueName);
  SELECT LAST_INSERT_ID() AS TransactionId;
END//
CREATE PROCEDURE job_transaction(IN pJobId BIGINT, IN pUserId INT, IN pMFPId INT)
  SELECT MAX(TransactionId) AS TransactionId FROM `Transaction`
  WHERE JobId = pJobId AND UserId = pUserId AND MFPId = pMFPId HAVING MAX(TransactionId) IS NOT NULL//
CREATE PROCEDURE sizepage_add(IN pTransactionId INT, IN pJobId BIGINT, IN pUserId INT, IN pMFPId INT, IN pKind VARCHAR(50), IN pValue VARCHAR(100))
BEGIN
  INSERT INTO SizePage (TransactionId, JobId, UserId, MFPId, Kind, Value) VALUES (pTransactionId, pJobId, pUserId, pMFPId, pKind, pValue);
  SELECT LAST_INSERT_ID();
END//
CREATE PROCEDURE detailspage_add(IN pTransactionId INT, IN pJobId BIGINT, IN pUserId INT, IN pGroupId INT, IN pMFPId INT, IN pPageId INT,
                                 IN pCategory INT, IN pJobType VARCHAR(50), IN pPctTotal DECIMAL(9,2), IN pPctBlack DECIMAL(9,2),
                                 IN pPctYellow DECIMAL(9,2), IN pPctCyan DECIMAL(9,2), IN pPctMagenta DECIMAL(9,2))
BEGIN
  INSERT INTO DetailsPage (TransactionId, JobId, UserId, GroupId, MFPId, PageId, Category, JobType, PctTotal, PctBlack, PctYellow, PctCyan, PctMagenta)
    VALUES (pTransactionId, pJobId, pUserId, pGroupId, pMFPId, pPageId, pCategory, pJobType, pPctTotal, pPctBlack, pPctYellow, pPctCyan, pPctMagenta);
  SELECT LAST_INSERT_ID();
END//
DELIMITER ;

-- The rows a new installation needs: the administrators' group and the administrator (id 1,
-- password "admin", kept as the service's hash), the users' group and the Unknown user (id 2)
-- that print jobs without a known user are charged to and new print users copy, and the general
-- parameters.
INSERT INTO `Group` (GroupId, Description, QuotaType, FlagQuotaCopy, FlagQuotaEmail, FlagQuotaFtp, FlagQuotaFax, FlagQuotaPrint, FlagQuotaEco,
                     FlagIlimitedCopy, FlagIlimitedEmail, FlagIlimitedFtp, FlagIlimitedFax, FlagIlimitedPrint, FlagIlimitedEco, FlagColorCopy, FlagColorPrint)
  VALUES (1, 'Administrators', 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
INSERT INTO `Group` (GroupId, Description, QuotaType, FlagQuotaCopy, FlagQuotaEmail, FlagQuotaFtp, FlagQuotaFax, FlagQuotaPrint, FlagQuotaEco,
                     TotalQuotaCopy, TotalQuotaEmail, TotalQuotaFtp, TotalQuotaFax, TotalQuotaPrint, TotalQuotaEco)
  VALUES (2, 'Users', 1, 1, 1, 1, 1, 1, 1, 100, 100, 100, 100, 100, 100);
INSERT INTO `User` (UserId, UserName, Password, Name, GroupId, FlagAdministratorMFP, CanCopy, CanEmail, CanFtp, CanFax, CanPrint, CanEco,
                    FlagIlimitedCopy, FlagIlimitedEmail, FlagIlimitedFtp, FlagIlimitedFax, FlagIlimitedPrint, FlagIlimitedEco, FlagColorCopy, FlagColorPrint, QuotaType)
  VALUES (1, 'admin', '4817AAF77C4511A10F3DFC8868FBDA', 'Administrator', 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
INSERT INTO `User` (UserId, UserName, Name, GroupId, CanCopy, CanEmail, CanFtp, CanFax, CanPrint, CanEco,
                    CurrentQuotaCopy, CurrentQuotaEmail, CurrentQuotaFtp, CurrentQuotaFax, CurrentQuotaPrint, CurrentQuotaEco, QuotaType)
  VALUES (2, 'Unknown', 'Unknown', 2, 1, 1, 1, 1, 1, 1, 100, 100, 100, 100, 100, 100, 1);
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
