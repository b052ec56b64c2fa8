/*
 * Four measurement-system codes; the unit-deduction helpers return only the English or Metric
 * names.
 */
namespace Common
{
    public enum MeasurementSystemCodeType
    {
        English,
        Metric,
        US,
        SI
    }
}
