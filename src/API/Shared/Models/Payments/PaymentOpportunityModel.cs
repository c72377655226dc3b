/*
 * Holds the sum still available after a payment check, read from the JSON field availableSum.
 */
namespace telmeRex.API.Shared.Models.Payments;

public class PaymentOpportunityModel
{
    public decimal AvailableSum { get; set; }
}
