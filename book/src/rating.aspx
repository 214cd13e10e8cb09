<%@ Page language="c#" %>
<%@ Register TagPrefix="book" Namespace="book" Assembly="book" %>
<html>
<head><meta charset="utf-8"><title>ratingmeter</title></head>
<body>
<h3>3.5 of 5 (7 points from 2 votes)</h3>
<book:ratingmeter runat="server" Score="7" Votes="2" MaxRating="5" />
<h3>No votes yet</h3>
<book:ratingmeter runat="server" Votes="0" />
</body>
</html>
