/*
 * Contract for the core payment wrapper: a staff pay-capability check, and a customer
 * payment-opportunity check with an optional user and time.
 */
using telmeRex.API.Shared.Models;
using telmeRex.API.Shared.Models.Payments;

namespace telmeRex.HttpWrappers.Interfaces
{
    public interface IApiCoreWrapper
    {
        Task<IApiResult> HasPayCapabilityAsync(decimal sum);

        Task<ApiResultWrapper<PaymentOpportunityModel>> GetCustomerPaymentOpportunity(Guid orderId, decimal sum, Guid restaurantId, bool isTakeAway,  Guid? userId = null, DateTime? dateTimeUtc = null);
    }
}
