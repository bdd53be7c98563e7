/*
 * On Awake, registers new action mediator and item definitions instances with their service
 * locators, replacing any earlier ones.
 */
using Framework.InteractionSystem;
using Framework.ItemSystem;

namespace Framework.Sharing
{
    public class ServiceProvider : UnityEngine.MonoBehaviour
    {
        protected void Awake()
        {
            ServiceLocator<ActionMediator, NullActionMediator>.Provide(new ActionMediator());
            ServiceLocator<Framework.ItemSystem.ItemDefinitions, NullItemDefinitions>.Provide(new ItemDefinitions());
        }
    }
}
