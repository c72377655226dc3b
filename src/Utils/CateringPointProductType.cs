/*
 * Product types sent by name in the productType value of the customer check.
 */
namespace telmeRex.Utils;

public enum CateringPointProductType
{
    FoodToGoCateringStaff,
    RestOrderCateringStaff
}
