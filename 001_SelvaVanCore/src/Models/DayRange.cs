/*
 * Each day range is stored as its count, so casting SIXTY to int gives 60; NONE is 0.
 */
namespace SelvaVan.Core.Models
{
    public enum DayRange
    {
        THIRTY = 30,
        SIXTY = 60,
        NINETY = 90,
        NONE = 0
    }
}
