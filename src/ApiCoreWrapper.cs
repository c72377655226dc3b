/*
 * Builds requests to the core payment API and hands all HTTP work to the injected client. The
 * staff check sends a sum and a UTC time one minute ahead. The customer check maps the takeaway
 * flag to a product type. A successful result is returned as is, while any failure is logged and
 * thrown as an exception.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using telmeRex.API.Shared.Models;
using telmeRex.API.Shared.Models.Payments;
using telmeRex.API.Shared.RestApi;
using telmeRex.HttpWrappers.Interfaces;
using telmeRex.Utils;
using Microsoft.Extensions.Logging;

namespace telmeRex.HttpWrappers;

public class ApiCoreWrapper : IApiCoreWrapper
{
    private readonly ILogger<ApiCoreWrapper> _logger;
    private readonly CoreApiHttpClient _coreApiHttpClient;

    public ApiCoreWrapper(ILogger<ApiCoreWrapper> logger, CoreApiHttpClient coreApiHttpClient)
    {
        _logger = logger;
        _coreApiHttpClient = coreApiHttpClient;
    }

    public async Task<IApiResult> HasPayCapabilityAsync(decimal sum)
    {
        // The "Z" is copied as a literal character, so at 12:00:30 UTC this gives "...T12:01:30Z".
        var date = DateTime.UtcNow.AddMinutes(1).ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture);
        var sendUrl = FormattableString.Invariant($"staff/payment-opportunity?sumDateTimeUtc={date}&sum={sum}");
        return await _coreApiHttpClient.Get(sendUrl);
    }

    /// <summary>
    /// orderId is only used in log messages and is not sent to the core API.
    /// </summary>
    public async Task<ApiResultWrapper<PaymentOpportunityModel>> GetCustomerPaymentOpportunity(Guid orderId, decimal sum, Guid restaurantId, bool isTakeAway,Guid? userId = null, DateTime? dateTimeUtc = null)
    {
        try
        {
            // For example, true gives FoodToGoCateringStaff and false gives
            // RestOrderCateringStaff.
            var type = isTakeAway ? CateringPointProductType.FoodToGoCateringStaff : CateringPointProductType.RestOrderCateringStaff;
            _logger.LogTrace("Send request to api-core for orderId {id} with params: {sum}, {restaurantId}, {productId},{userId}, {orderDate}", orderId, sum, restaurantId, type, userId, dateTimeUtc);
            var response =
                await _coreApiHttpClient.CheckCustomerPaymentOpportunityAsync(sum, restaurantId, type, userId, dateTimeUtc);
            if (response.IsSuccess)
                return response;
            _logger.LogInformation("Get error in response from api-core with code {code} and message {message}", response.Code, response.Message);
            // The catch below logs this again with the orderId, so callers never get an
            // unsuccessful result back.
            throw new Exception(response.Message);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Unexpected error in GetCustomerPaymentOpportunity for orderId {orderId}", orderId);
            // A bare throw keeps the original stack trace.
            throw;
        }
    }
}
