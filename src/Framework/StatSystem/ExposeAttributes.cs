/*
 * Action whose sender is read back as Attributes; any other kind of sender makes GetAttributes
 * throw InvalidCastException.
 */
using UnityEngine;

namespace Framework.StatSystem
{
    public class ExposeAttributes : CoreAction
    {
        public ExposeAttributes(CoreBehaviour sender) : base(sender)
        {

        }

        public Attributes GetAttributes()
        {
            return (Attributes)GetSender();
        }
    }
}
