// Example: both checks on the core API at args[0] for the sum args[1].
#:project ../src/telmeRex.HttpWrappers.csproj
#:package Microsoft.Extensions.Logging.Console@10.0.0
#:property PublishAot=false
using Microsoft.Extensions.Logging;
using telmeRex.API.Shared.RestApi;
using telmeRex.HttpWrappers;

// The logger factory is disposed when the top-level program ends, because of the using
// declaration.
using var logging = LoggerFactory.Create(builder => builder.AddConsole());
// Relative request paths are resolved against args[0], so a base address without a trailing slash
// loses its last path segment.
var wrapper = new ApiCoreWrapper(logging.CreateLogger<ApiCoreWrapper>(), new CoreApiHttpClient(new HttpClient { BaseAddress = new Uri(args[0]) }));
// Parsing uses the current culture, so the decimal separator in args[1] must match that culture.
var sum = decimal.Parse(args[1]);
var staff = await wrapper.HasPayCapabilityAsync(sum);
Console.WriteLine($"Staff: {staff.IsSuccess} {staff.Code} {staff.Message}");
// The final true asks for the take-away case, which the tests map to productType
// FoodToGoCateringStaff.
var customer = await wrapper.GetCustomerPaymentOpportunity(Guid.NewGuid(), sum, Guid.NewGuid(), true);
Console.WriteLine($"Customer: available {customer.Data.AvailableSum}");
