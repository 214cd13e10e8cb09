CREATE TABLE Categories (id INTEGER PRIMARY KEY AUTOINCREMENT, ProductType NVARCHAR(50));
CREATE TABLE Products (ProductID INTEGER PRIMARY KEY AUTOINCREMENT, ProductCode NVARCHAR(50), ProductType NVARCHAR(50),
    ProductIntroductionDate DATETIME, ProductName NVARCHAR(100), ProductDescription NVARCHAR(255), ProductDetail NTEXT,
    ProductSize NVARCHAR(50), ProductImageURL NVARCHAR(100), UnitPrice FLOAT, OnSale INT DEFAULT 0);
CREATE TABLE ShoppingCarts (ShoppingCartID INTEGER PRIMARY KEY AUTOINCREMENT, ProductCode NVARCHAR(50), ProductName NVARCHAR(100),
    Description NVARCHAR(255), UnitPrice FLOAT, CustomerName NVARCHAR(50), Quantity INT, BillNo INT DEFAULT 123456789);
CREATE TABLE Orders (id INTEGER PRIMARY KEY AUTOINCREMENT, BillNo INT, CustomerName NVARCHAR(50), Ordered NVARCHAR(50), TotalValue FLOAT,
    address NVARCHAR(255), postalcode NVARCHAR(20), phone NVARCHAR(50), email NVARCHAR(100), remark NVARCHAR(255),
    isActive INT DEFAULT 1, isPayment INT DEFAULT 0, isSend INT DEFAULT 0);
CREATE TABLE Accounts (CustomerName NVARCHAR(50) PRIMARY KEY, Password NVARCHAR(50));
CREATE TABLE studyuser (username NVARCHAR(50), userpwd NVARCHAR(50), rank INT);
