/*
 * Null-object Attributes; cloning it yields a new NullAttributes.
 */
namespace Framework.StatSystem
{
    public class NullAttributes : Attributes, NullComponentlike
    {
        public object Clone()
        {
            return new NullAttributes();
        }
    }
}
