// Stand-in for the core payment API, not the real one: pays a sum in (0, --limit], 1000 by default.
#:sdk Microsoft.NET.Sdk.Web
#:property PublishAot=false
var app = WebApplication.Create(args);
var limit = app.Configuration.GetValue("limit", 1000m);
IResult Check(decimal sum) => sum > 0 && sum <= limit ? Results.Ok(new { availableSum = limit - sum }) : Results.BadRequest($"sum {sum} not payable, limit {limit}");
app.MapGet("/staff/payment-opportunity", (decimal sum, DateTime sumDateTimeUtc) => Check(sum));
app.MapGet("/customer/payment-opportunity", (decimal sum, Guid restaurantId, string productType) => Check(sum));
app.Run();
