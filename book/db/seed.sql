INSERT INTO Categories (ProductType) VALUES ('Computer'), ('Literature');
INSERT INTO Products (ProductCode, ProductType, ProductIntroductionDate, ProductName, ProductDescription, ProductDetail, ProductSize, ProductImageURL, UnitPrice, OnSale) VALUES
('C001', 'Computer', '2024-03-01', 'C#程序设计', 'C#语言入门', '从零开始学习C#语言。', '16开', 'c001.gif', 45, 1),
('C002', 'Computer', '2024-05-10', 'ASP.NET网站开发', '用Web Forms做网站', '一步一步做一个网上书店。', '16开', 'c002.gif', 58, 0),
('C003', 'Computer', '2024-08-20', 'SQL数据库', '数据库基础', '表、查询与事务。', '16开', 'c003.gif', 39, 0),
('L001', 'Literature', '2023-11-05', '唐诗选读', '唐诗名篇', '精选唐诗三百首。', '32开', 'l001.gif', 25, 0),
('L002', 'Literature', '2024-01-15', '宋词选读', '宋词名篇', '精选宋词二百首。', '32开', 'l002.gif', 28, 0);
INSERT INTO studyuser (username, userpwd, rank) VALUES ('admin', 'admin', 0), ('clerk', 'clerk', 1);
