-- prjstart database: the tables and stored procedures that the code names.
-- Plain T-SQL; stubs/SqlServer runs it to create its database when the file is missing.

CREATE TABLE employees (
    customerid int IDENTITY(1,1) PRIMARY KEY,
    fullname nvarchar(50),
    emailaddress nvarchar(50),
    password nvarchar(50)
)
GO

CREATE TABLE productcategories (
    categoryid int IDENTITY(1,1) PRIMARY KEY,
    categoryname nvarchar(50)
)
GO

CREATE TABLE productsubcategory (
    internalproductsubcategoryid int IDENTITY(1,1) PRIMARY KEY,
    categoryid int,
    categorysubname nvarchar(50)
)
GO

CREATE TABLE products (
    productid int IDENTITY(1,1) PRIMARY KEY,
    categoryid int,
    internalproductsubcategoryid int,
    modelnumber nvarchar(50),
    modelname nvarchar(50),
    unitcost money,
    description nvarchar(2000),
    dateadded datetime
)
GO

-- imagekey is the key getImage.aspx?ID= looks up; UploadImages sets it to the product id.
CREATE TABLE images (
    imagekey int,
    productid int,
    imagename nvarchar(255),
    imagetype nvarchar(50),
    images image
)
GO

CREATE TABLE shoppingcart (
    recordid int IDENTITY(1,1) PRIMARY KEY,
    cartid nvarchar(50),
    productid int,
    quantity int,
    datecreated datetime
)
GO

CREATE TABLE checkoutorders (
    orderid int IDENTITY(1,1) PRIMARY KEY,
    customerid int,
    orderdate datetime,
    shipdate datetime
)
GO

CREATE TABLE orderdetails (
    orderid int,
    productid int,
    quantity int,
    unitcost money
)
GO

CREATE TABLE productreviews (
    reviewid int IDENTITY(1,1) PRIMARY KEY,
    productid int,
    customername nvarchar(50),
    customeremail nvarchar(50),
    rating int,
    comments nvarchar(2000)
)
GO

CREATE PROCEDURE addempstoredproc
    @FullName nvarchar(50),
    @Email nvarchar(50),
    @Password nvarchar(50),
    @CustomerID nvarchar(50) OUTPUT
AS
BEGIN
    INSERT INTO employees (fullname, emailaddress, password) VALUES (@FullName, @Email, @Password);
    SET @CustomerID = @@IDENTITY;
END
GO

CREATE PROCEDURE getemployeedetail
    @userid int,
    @FullName nvarchar(50) OUTPUT,
    @Email nvarchar(50) OUTPUT,
    @Password nvarchar(50) OUTPUT
AS
BEGIN
    SELECT @FullName = fullname, @Email = emailaddress, @Password = password
    FROM employees WHERE customerid = @userid;
END
GO

-- @CustomerID is 0 when the e-mail is unknown or the password is wrong.
CREATE PROCEDURE employeelogin
    @Email nvarchar(50),
    @Password nvarchar(50),
    @CustomerID int OUTPUT
AS
BEGIN
    SET @CustomerID = ISNULL((SELECT customerid FROM employees
        WHERE emailaddress = @Email AND password = @Password), 0);
END
GO

CREATE PROCEDURE MigrateShoppingCart
    @OriginalCartId nvarchar(50),
    @NewCartId int
AS
BEGIN
    UPDATE shoppingcart SET cartid = @NewCartId WHERE cartid = @OriginalCartId;
END
GO

-- Adds to the quantity when the product is already in the cart, else adds a row.
CREATE PROCEDURE additemintoshoppingcart
    @cartid varchar(50),
    @productid int,
    @quantity int
AS
BEGIN
    UPDATE shoppingcart SET quantity = quantity + @quantity
    WHERE cartid = @cartid AND productid = @productid;
    INSERT INTO shoppingcart (cartid, productid, quantity, datecreated)
    SELECT @cartid, @productid, @quantity, getdate()
    WHERE NOT EXISTS (SELECT 1 FROM shoppingcart WHERE cartid = @cartid AND productid = @productid);
END
GO

-- Turns the cart into an order at the products' current prices and empties the cart.
CREATE PROCEDURE finalOrders
    @customerid int,
    @cartid nvarchar(50),
    @orderdate datetime,
    @shipdate datetime,
    @orderid int OUTPUT
AS
BEGIN
    INSERT INTO checkoutorders (customerid, orderdate, shipdate) VALUES (@customerid, @orderdate, @shipdate);
    SET @orderid = @@IDENTITY;
    INSERT INTO orderdetails (orderid, productid, quantity, unitcost)
    SELECT @orderid, sc.productid, sc.quantity, pr.unitcost
    FROM shoppingcart sc, products pr
    WHERE sc.productid = pr.productid AND sc.cartid = @cartid;
    DELETE FROM shoppingcart WHERE cartid = @cartid;
END
GO

-- Items, dates and total of one order of one customer; the dates stay NULL when the
-- order does not exist or belongs to another customer.
CREATE PROCEDURE listordersdetail
    @OrderID int,
    @CustomerID int,
    @OrderDate datetime OUTPUT,
    @ShipDate datetime OUTPUT,
    @OrderTotal money OUTPUT
AS
BEGIN
    SELECT od.productid, pr.modelname, pr.modelnumber, od.unitcost, od.quantity,
        od.quantity * od.unitcost AS extendedamount
    FROM orderdetails od, products pr, checkoutorders co
    WHERE od.productid = pr.productid AND od.orderid = co.orderid
        AND co.orderid = @OrderID AND co.customerid = @CustomerID;
    SELECT @OrderDate = orderdate, @ShipDate = shipdate
    FROM checkoutorders WHERE orderid = @OrderID AND customerid = @CustomerID;
    SELECT @OrderTotal = SUM(od.quantity * od.unitcost)
    FROM orderdetails od, checkoutorders co
    WHERE od.orderid = co.orderid AND co.orderid = @OrderID AND co.customerid = @CustomerID;
END
GO

CREATE PROCEDURE addproductcategories
    @CategoryName nvarchar(50),
    @CategoryID nvarchar(50) OUTPUT
AS
BEGIN
    INSERT INTO productcategories (categoryname) VALUES (@CategoryName);
    SET @CategoryID = @@IDENTITY;
END
GO

CREATE PROCEDURE addproductsubcategories
    @CategorySubName nvarchar(50),
    @CategoryID int,
    @internalsubcategoryid nvarchar(50) OUTPUT
AS
BEGIN
    INSERT INTO productsubcategory (categoryid, categorysubname) VALUES (@CategoryID, @CategorySubName);
    SET @internalsubcategoryid = @@IDENTITY;
END
GO

CREATE PROCEDURE addReviews
    @ReviewID int OUTPUT,
    @productid int,
    @CustomerName nvarchar(50),
    @CustomerEmail nvarchar(50),
    @Rating int,
    @Comments nvarchar(2000)
AS
BEGIN
    INSERT INTO productreviews (productid, customername, customeremail, rating, comments)
    VALUES (@productid, @CustomerName, @CustomerEmail, @Rating, @Comments);
    SET @ReviewID = @@IDENTITY;
END
GO

CREATE PROCEDURE addproducts
    @productID int OUTPUT,
    @CategoryID int,
    @internalproductsubcategoryid int,
    @ModelNumber nvarchar(50),
    @ModelName nvarchar(50),
    @UnitCost money,
    @Description nvarchar(2000),
    @DateAdded datetime
AS
BEGIN
    INSERT INTO products (categoryid, internalproductsubcategoryid, modelnumber, modelname, unitcost, description, dateadded)
    VALUES (@CategoryID, @internalproductsubcategoryid, @ModelNumber, @ModelName, @UnitCost, @Description, @DateAdded);
    SET @productID = @@IDENTITY;
END
GO

CREATE PROCEDURE UploadImages
    @Image image,
    @ImageName nvarchar(255),
    @ImageType nvarchar(50),
    @ProductId int
AS
BEGIN
    INSERT INTO images (imagekey, productid, imagename, imagetype, images)
    VALUES (@ProductId, @ProductId, @ImageName, @ImageType, @Image);
END
GO
