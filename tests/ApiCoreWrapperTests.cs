/*
 * Checks the requests that ApiCoreWrapper builds and how it returns the replies, with the test
 * class itself acting as the HTTP handler: it records each request URI and answers with the status
 * and body held in its fields. A test may change those fields before it calls the wrapper. xUnit
 * creates a new instance for each test, so each one starts from a 200 reply with availableSum
 * 987.5.
 */
using System.Net;
using System.Web;
using Microsoft.Extensions.Logging.Abstractions;
using telmeRex.API.Shared.RestApi;
using telmeRex.HttpWrappers;
using Xunit;

public class ApiCoreWrapperTests : HttpMessageHandler
{
    private int _code = 200;
    private string _body = "{\"availableSum\":987.5}";
    private Uri _sent;
    private readonly ApiCoreWrapper _wrapper;

    public ApiCoreWrapperTests()
    {
        // Finnish formatting uses a decimal comma, so the "12.5" assertions prove that the sum is
        // written with the invariant culture.
        Thread.CurrentThread.CurrentCulture = new("fi-FI");
        _wrapper = new(NullLogger<ApiCoreWrapper>.Instance, new CoreApiHttpClient(new HttpClient(this) { BaseAddress = new Uri("http://core/") }));
    }

    protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken token)
    {
        _sent = request.RequestUri;
        return Task.FromResult(new HttpResponseMessage((HttpStatusCode)_code) { Content = new StringContent(_body) });
    }

    [Fact]
    public async Task StaffCheckSendsSumAndTimeOneMinuteAhead()
    {
        await _wrapper.HasPayCapabilityAsync(12.5m);
        Assert.Equal("/staff/payment-opportunity", _sent.AbsolutePath);
        var query = HttpUtility.ParseQueryString(_sent.Query);
        Assert.Equal("12.5", query["sum"]);
        // Parsing a Z-suffixed time yields local time, and ToUniversalTime brings it back to UTC;
        // the 55–60 second window allows for time passing between the request and this check.
        var ahead = DateTime.Parse(query["sumDateTimeUtc"]).ToUniversalTime() - DateTime.UtcNow;
        Assert.InRange(ahead.TotalSeconds, 55, 60);
    }

    [Theory]
    [InlineData(true, "FoodToGoCateringStaff")]
    [InlineData(false, "RestOrderCateringStaff")]
    public async Task CustomerCheckSendsProductTypeAndReturnsModel(bool isTakeAway, string productType)
    {
        var result = await _wrapper.GetCustomerPaymentOpportunity(Guid.NewGuid(), 12.5m, Guid.Empty, isTakeAway);
        // The trailing "&" shows that sum is followed by another parameter, and that it is still
        // in dot notation under fi-FI.
        Assert.Contains("sum=12.5&", _sent.Query);
        Assert.Equal(productType, HttpUtility.ParseQueryString(_sent.Query)["productType"]);
        Assert.Equal(987.5m, result.Data.AvailableSum);
    }

    [Fact]
    public async Task RefusalComesBackFromStaffCheckAndIsThrownByCustomerCheck()
    {
        (_code, _body) = (400, "over the limit");
        // The same 400 reply is returned as a result code by the staff check but thrown by the
        // customer check, with the body text as the exception message.
        Assert.Equal(400, (await _wrapper.HasPayCapabilityAsync(2000)).Code);
        var error = await Assert.ThrowsAsync<Exception>(() => _wrapper.GetCustomerPaymentOpportunity(Guid.NewGuid(), 2000, Guid.Empty, true));
        Assert.Equal("over the limit", error.Message);
    }
}
