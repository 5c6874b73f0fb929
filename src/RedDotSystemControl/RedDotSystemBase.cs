/*
 * Base red-dot state; subclasses override IsActive to compute it on each read.
 */
namespace RedDotSystemControl
{
    public class RedDotSystemBase
    {
        public virtual bool IsActive { get; internal set; }
    }
}
