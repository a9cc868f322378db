// Stand-in for the server the app talks to (see README): filled by its own issue.
var app = WebApplication.CreateBuilder(args).Build();
app.Run();
