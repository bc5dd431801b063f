-- Project1047's tables and stored procedures, written for MariaDB (which stands in for SQL Server).
-- Load it into an empty database: mysql DBNAME < src/Schema/Project1047.sql

CREATE TABLE User_Role (
    UserRole_ID INT PRIMARY KEY,
    UserRole_Name VARCHAR(50) NOT NULL,
    Access_Level INT NOT NULL
);

CREATE TABLE User_Account_Status (
    UserAccountStatus_ID INT PRIMARY KEY,
    UserAccountStatus_Name VARCHAR(50) NOT NULL
);

CREATE TABLE Users (
    User_ID INT AUTO_INCREMENT PRIMARY KEY,
    Username VARCHAR(100) NOT NULL UNIQUE,
    Email VARCHAR(255) NOT NULL,
    UserRole_ID INT NOT NULL,
    UserAccountStatus_ID INT NOT NULL,
    Is_Deleted BOOLEAN NOT NULL DEFAULT FALSE,
    Is_Request_Access_Email BOOLEAN NOT NULL DEFAULT FALSE,
    Modification_Key VARCHAR(36) NOT NULL DEFAULT (UUID()),
    FOREIGN KEY (UserRole_ID) REFERENCES User_Role (UserRole_ID),
    FOREIGN KEY (UserAccountStatus_ID) REFERENCES User_Account_Status (UserAccountStatus_ID)
);

INSERT INTO User_Role VALUES (1, 'Administrator', 100), (2, 'Manager', 50), (3, 'User', 10);
INSERT INTO User_Account_Status VALUES (1, 'Active'), (2, 'Pending'), (3, 'Locked');
INSERT INTO Users (User_ID, Username, Email, UserRole_ID, UserAccountStatus_ID) VALUES (1, 'admin', 'admin@mail.example', 1, 1);

CREATE TABLE Model_Scenario (
    ModelScenario_ID INT AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(255) NOT NULL,
    Model_ID VARCHAR(50) NOT NULL,
    User_ID INT NOT NULL,
    Share_Type_ID SMALLINT NOT NULL,
    Is_Default BOOLEAN NOT NULL DEFAULT FALSE
);

CREATE TABLE ProductResource1047 (
    ProductResource_ID INT AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(255) NOT NULL,
    URL VARCHAR(1000) NOT NULL,
    File_Size BIGINT NULL,
    Display_Name VARCHAR(255) NOT NULL,
    Display_Order INT NOT NULL,
    Is_Enabled BOOLEAN NOT NULL,
    Transaction_ID INT NOT NULL,
    Date_Added DATETIME NOT NULL,
    Date_Modified DATETIME NOT NULL,
    Updated_By INT NOT NULL
);

CREATE TABLE User_Detail1047 (
    User_ID INT PRIMARY KEY,
    Title VARCHAR(255) NOT NULL,
    Transaction_ID INT NOT NULL,
    Date_Added DATETIME NOT NULL,
    Date_Modified DATETIME NOT NULL,
    Updated_By INT NOT NULL
);

DELIMITER //

-- Runs Query, whose values come from user variables, sorted by its (SortColumn + 1)th column, and
-- returns page PageNum (from 1) of PageSize rows; NumItems is the number of all its rows.
CREATE PROCEDURE sp_Page(IN Query TEXT, IN SortColumn INT, IN SortAscending BOOLEAN, IN PageSize INT, IN PageNum INT, OUT NumItems INT)
BEGIN
    SET @sql = CONCAT('SELECT COUNT(*) INTO @NumItems FROM (', Query, ') q');
    PREPARE stmt FROM @sql;
    EXECUTE stmt;
    SET NumItems = @NumItems;
    SET @sql = CONCAT('SELECT * FROM (', Query, ') q ORDER BY ', SortColumn + 1, IF(SortAscending, ' ASC', ' DESC'), ', 1 LIMIT ? OFFSET ?');
    PREPARE stmt FROM @sql;
    EXECUTE stmt USING PageSize, (PageNum - 1) * PageSize;
    DEALLOCATE PREPARE stmt;
END //

-- Product resources

CREATE PROCEDURE gsp_ProductResource1047_Save(IN Auth_User_ID INT, INOUT ProductResource_ID INT, IN Name VARCHAR(255), IN URL VARCHAR(1000), IN File_Size BIGINT, IN Display_Name VARCHAR(255), IN Display_Order INT, IN Is_Enabled BOOLEAN, INOUT Transaction_ID INT)
BEGIN
    IF ProductResource_ID = 0 THEN
        INSERT INTO ProductResource1047 (Name, URL, File_Size, Display_Name, Display_Order, Is_Enabled, Transaction_ID, Date_Added, Date_Modified, Updated_By)
        VALUES (Name, URL, File_Size, Display_Name, Display_Order, Is_Enabled, 1, NOW(), NOW(), Auth_User_ID);
        SET ProductResource_ID = LAST_INSERT_ID(), Transaction_ID = 1;
    ELSE
        UPDATE ProductResource1047 t
        SET t.Name = Name, t.URL = URL, t.File_Size = File_Size, t.Display_Name = Display_Name, t.Display_Order = Display_Order,
            t.Is_Enabled = Is_Enabled, t.Transaction_ID = t.Transaction_ID + 1, t.Date_Modified = NOW(), t.Updated_By = Auth_User_ID
        WHERE t.ProductResource_ID = ProductResource_ID AND t.Transaction_ID = Transaction_ID;
        IF ROW_COUNT() = 0 THEN
            SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The product resource was changed or deleted by someone else.';
        END IF;
        SET Transaction_ID = Transaction_ID + 1;
    END IF;
END //

CREATE PROCEDURE gsp_ProductResource1047_Delete(IN Auth_User_ID INT, IN Transaction_ID INT, IN ProductResource_ID INT)
BEGIN
    DELETE FROM ProductResource1047
    WHERE ProductResource1047.ProductResource_ID = ProductResource_ID AND ProductResource1047.Transaction_ID = Transaction_ID;
    IF ROW_COUNT() = 0 THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The product resource was changed or deleted by someone else.';
    END IF;
END //

CREATE PROCEDURE gsp_ProductResource1047_GetByPrimaryKey(IN Auth_User_ID INT, IN ProductResource_ID INT)
    SELECT * FROM ProductResource1047 t WHERE t.ProductResource_ID = ProductResource_ID //

CREATE PROCEDURE gsp_ProductResource1047_GetByForeignKey(IN Auth_User_ID INT, IN SortColumn INT, IN SortAscending BOOLEAN, IN PageSize INT, IN PageNum INT, INOUT NumItems INT)
    CALL sp_Page('SELECT * FROM ProductResource1047', SortColumn, SortAscending, PageSize, PageNum, NumItems) //

CREATE PROCEDURE gsp_ProductResource1047_GetSearchByForeignKey(IN Auth_User_ID INT, IN Keyword VARCHAR(255), IN PageSize INT, IN PageNum INT, IN SortColumn INT, IN SortAscending BOOLEAN, INOUT NumItems INT)
BEGIN
    SET @Keyword = Keyword;
    CALL sp_Page('SELECT * FROM ProductResource1047 WHERE Name LIKE @Keyword OR Display_Name LIKE @Keyword OR URL LIKE @Keyword',
        SortColumn, SortAscending, PageSize, PageNum, NumItems);
END //

CREATE PROCEDURE gsp_ProductResource1047_GetAll(IN Auth_User_ID INT)
    SELECT * FROM ProductResource1047 ORDER BY ProductResource_ID //

CREATE PROCEDURE gsp_ProductResource1047_GetSearch(IN Auth_User_ID INT, IN Keyword VARCHAR(255), IN PageSize INT, IN PageNum INT, INOUT NumItems INT)
    CALL gsp_ProductResource1047_GetSearchByForeignKey(Auth_User_ID, Keyword, PageSize, PageNum, 0, TRUE, NumItems) //

CREATE PROCEDURE gsp_ProductResource1047_GetSearchTop(IN Auth_User_ID INT, IN Keyword VARCHAR(255), IN TopNum INT)
    SELECT * FROM ProductResource1047 t WHERE t.Name LIKE Keyword OR t.Display_Name LIKE Keyword OR t.URL LIKE Keyword
    ORDER BY t.ProductResource_ID LIMIT TopNum //

-- User details

CREATE PROCEDURE gsp_User_Detail1047_Save(IN Auth_User_ID INT, IN User_ID INT, IN Title VARCHAR(255), INOUT Transaction_ID INT)
BEGIN
    IF NOT EXISTS (SELECT 1 FROM User_Detail1047 t WHERE t.User_ID = User_ID) THEN
        INSERT INTO User_Detail1047 (User_ID, Title, Transaction_ID, Date_Added, Date_Modified, Updated_By)
        VALUES (User_ID, Title, 1, NOW(), NOW(), Auth_User_ID);
        SET Transaction_ID = 1;
    ELSE
        UPDATE User_Detail1047 t
        SET t.Title = Title, t.Transaction_ID = t.Transaction_ID + 1, t.Date_Modified = NOW(), t.Updated_By = Auth_User_ID
        WHERE t.User_ID = User_ID AND t.Transaction_ID = Transaction_ID;
        IF ROW_COUNT() = 0 THEN
            SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The user detail was changed by someone else.';
        END IF;
        SET Transaction_ID = Transaction_ID + 1;
    END IF;
END //

CREATE PROCEDURE gsp_User_Detail1047_Delete(IN Auth_User_ID INT, IN Transaction_ID INT, IN User_ID INT)
BEGIN
    DELETE FROM User_Detail1047
    WHERE User_Detail1047.User_ID = User_ID AND User_Detail1047.Transaction_ID = Transaction_ID;
    IF ROW_COUNT() = 0 THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The user detail was changed or deleted by someone else.';
    END IF;
END //

CREATE PROCEDURE gsp_User_Detail1047_GetByPrimaryKey(IN Auth_User_ID INT, IN User_ID INT)
    SELECT * FROM User_Detail1047 t WHERE t.User_ID = User_ID //

CREATE PROCEDURE gsp_User_Detail1047_GetByForeignKey(IN Auth_User_ID INT, IN User_ID INT, IN SortColumn INT, IN SortAscending BOOLEAN, IN PageSize INT, IN PageNum INT, INOUT NumItems INT)
    CALL gsp_User_Detail1047_GetSearchByForeignKey(Auth_User_ID, User_ID, '%', PageSize, PageNum, SortColumn, SortAscending, NumItems) //

CREATE PROCEDURE gsp_User_Detail1047_GetSearchByForeignKey(IN Auth_User_ID INT, IN User_ID INT, IN Keyword VARCHAR(255), IN PageSize INT, IN PageNum INT, IN SortColumn INT, IN SortAscending BOOLEAN, INOUT NumItems INT)
BEGIN
    SET @User_ID = User_ID, @Keyword = Keyword;
    CALL sp_Page('SELECT * FROM User_Detail1047 WHERE (@User_ID IS NULL OR User_ID = @User_ID) AND Title LIKE @Keyword',
        SortColumn, SortAscending, PageSize, PageNum, NumItems);
END //

CREATE PROCEDURE gsp_User_Detail1047_GetAll(IN Auth_User_ID INT)
    SELECT * FROM User_Detail1047 ORDER BY User_ID //

CREATE PROCEDURE gsp_User_Detail1047_GetSearch(IN Auth_User_ID INT, IN Keyword VARCHAR(255), IN PageSize INT, IN PageNum INT, INOUT NumItems INT)
    CALL gsp_User_Detail1047_GetSearchByForeignKey(Auth_User_ID, NULL, Keyword, PageSize, PageNum, 0, TRUE, NumItems) //

CREATE PROCEDURE gsp_User_Detail1047_GetSearchTop(IN Auth_User_ID INT, IN Keyword VARCHAR(255), IN TopNum INT)
    SELECT * FROM User_Detail1047 t WHERE t.Title LIKE Keyword ORDER BY t.User_ID LIMIT TopNum //

-- Project1047's own calls

-- The first five columns are enColCUserItem1047's sort columns, in its order.
CREATE PROCEDURE csp_User_GetByForeignKeyV2_1047(IN Auth_User_ID INT, IN SortColumn INT, IN SortAscending BOOLEAN, IN PageSize INT, IN PageNum INT, IN IsDeleted INT, IN Username VARCHAR(100), IN Email VARCHAR(255), IN IsRequestAccessEmail INT, IN Search VARCHAR(255), IN IsFilterRoleAccess INT, INOUT NumItems INT)
BEGIN
    SET @Auth_User_ID = Auth_User_ID, @IsDeleted = IsDeleted, @Username = Username, @Email = Email,
        @IsRequestAccessEmail = IsRequestAccessEmail, @Search = Search, @IsFilterRoleAccess = IsFilterRoleAccess;
    CALL sp_Page("SELECT u.User_ID, u.Username, u.Email, r.UserRole_Name, s.UserAccountStatus_Name,
            u.UserRole_ID, u.UserAccountStatus_ID, u.Is_Deleted, u.Is_Request_Access_Email
        FROM Users u
        JOIN User_Role r ON r.UserRole_ID = u.UserRole_ID
        JOIN User_Account_Status s ON s.UserAccountStatus_ID = u.UserAccountStatus_ID
        WHERE (@IsDeleted = -1 OR u.Is_Deleted = @IsDeleted)
        AND (@IsRequestAccessEmail = -1 OR u.Is_Request_Access_Email = @IsRequestAccessEmail)
        AND (IFNULL(@Username, '') = '' OR u.Username LIKE CONCAT('%', @Username, '%'))
        AND (IFNULL(@Email, '') = '' OR u.Email LIKE CONCAT('%', @Email, '%'))
        AND (IFNULL(@Search, '') = '' OR u.Username LIKE CONCAT('%', @Search, '%') OR u.Email LIKE CONCAT('%', @Search, '%'))
        AND (@IsFilterRoleAccess <> 1 OR r.Access_Level <= (SELECT ar.Access_Level FROM Users au
            JOIN User_Role ar ON ar.UserRole_ID = au.UserRole_ID WHERE au.User_ID = @Auth_User_ID))",
        SortColumn, SortAscending, PageSize, PageNum, NumItems);
END //

CREATE PROCEDURE csp_UserModificationKey1047(IN Auth_User_ID INT)
    SELECT u.Modification_Key FROM Users u WHERE u.User_ID = Auth_User_ID //

CREATE PROCEDURE csp_ModelScenario_GetByForeignKey1047(IN Auth_User_ID INT, IN Share_Type_ID SMALLINT, IN UserID INT, IN IsDefault INT, IN ModelID VARCHAR(50), IN Name VARCHAR(255), IN SortColumn INT, IN SortAscending BOOLEAN, IN PageSize INT, IN PageNum INT, INOUT NumItems INT)
BEGIN
    SET @Share_Type_ID = Share_Type_ID, @UserID = UserID, @IsDefault = IsDefault, @ModelID = ModelID, @Name = Name;
    CALL sp_Page("SELECT * FROM Model_Scenario WHERE Share_Type_ID = @Share_Type_ID
        AND (@UserID IS NULL OR User_ID = @UserID)
        AND (@IsDefault IS NULL OR Is_Default = @IsDefault)
        AND (IFNULL(@ModelID, '') = '' OR Model_ID = @ModelID)
        AND (IFNULL(@Name, '') = '' OR Name LIKE CONCAT('%', @Name, '%'))",
        SortColumn, SortAscending, PageSize, PageNum, NumItems);
END //

DELIMITER ;
