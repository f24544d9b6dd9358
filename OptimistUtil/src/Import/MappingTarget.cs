/*
 * Pairs a display text with an import target field; ToString returns the text so list controls
 * show it.
 */
namespace Optimist.Util.Import
{
    public class MappingTarget
    {
        public string Description { get; set; }
        public Optimist.Class.Import.TargetFields Field { get; set; }

        public override string ToString()
        {
            return this.Description;
        }
    }
}
