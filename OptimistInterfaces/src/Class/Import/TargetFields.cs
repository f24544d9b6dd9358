/*
 * Import target fields a value can be assigned to; None is first, so it is the enum's zero and
 * default value.
 */
namespace Optimist.Class.Import
{
    public enum TargetFields
    {
        None,
        CutLeft,
        CutRight,
        Length,
        Quantity,
        Tag,
        ProfileName,
        ProfileNumber,
        Color
    }
   
}
