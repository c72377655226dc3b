/*
 * Sends GETs to the core payment API; a reply's status, body and JSON data make the result.
 */
using System.Text.Json;
using telmeRex.API.Shared.Models;
using telmeRex.API.Shared.Models.Payments;
using telmeRex.Utils;

namespace telmeRex.API.Shared.RestApi;

public class CoreApiHttpClient(HttpClient httpClient)
{
    /// <summary>
    /// A successful reply must be JSON, or deserializing it throws; callers see only the status and
    /// text through IApiResult.
    /// </summary>
    public async Task<IApiResult> Get(string url) => await Send<object>(url);

    /// <summary>
    /// FormattableString.Invariant keeps the sum in dot notation under any culture, so 12.5 is sent
    /// as "12.5" even under fi-FI; a null userId or dateTimeUtc is sent as an empty value.
    /// </summary>
    public Task<ApiResultWrapper<PaymentOpportunityModel>> CheckCustomerPaymentOpportunityAsync(decimal sum, Guid restaurantId, CateringPointProductType productType, Guid? userId, DateTime? dateTimeUtc) =>
        Send<PaymentOpportunityModel>(FormattableString.Invariant($"customer/payment-opportunity?sum={sum}&restaurantId={restaurantId}&productType={productType}&userId={userId}&dateTimeUtc={dateTimeUtc:yyyy-MM-ddTHH:mm:ssZ}"));

    /// <summary>
    /// The reply body is read on every status, so Message holds the server's error text on failure;
    /// Data is deserialized with the web defaults (camelCase, case-insensitive) only on success and
    /// is otherwise default.
    /// </summary>
    private async Task<ApiResultWrapper<T>> Send<T>(string url)
    {
        using var response = await httpClient.GetAsync(url);
        var text = await response.Content.ReadAsStringAsync();
        return new ApiResultWrapper<T>
        {
            IsSuccess = response.IsSuccessStatusCode,
            Code = (int)response.StatusCode,
            Message = text,
            Data = response.IsSuccessStatusCode ? JsonSerializer.Deserialize<T>(text, JsonSerializerOptions.Web) : default
        };
    }
}
