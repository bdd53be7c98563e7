/*
 * A registry that maps each CoreBehaviour type to a prototype. Get returns a clone of it, cast to
 * that type.
 */
using UnityEngine;
using Framework;
using Framework.Sharing;
using System.Collections.Generic;

namespace Framework{
	public class NullComponents{
		public Dictionary<System.Type,NullComponentlike> nullComponents;
		
		public NullComponents(){
			nullComponents = new Dictionary<System.Type, NullComponentlike>();
		}
		
		public void Register<EntityComponentType>(NullComponentlike nullComponent) where EntityComponentType : CoreBehaviour{
			// Each type can be registered only once; a second Register throws ArgumentException.
			if(nullComponents.ContainsKey(typeof(EntityComponentType))){
				throw new System.ArgumentException("Entity component: " + nullComponent.GetType().Name + " already registered with NullComponents.");
			}
			nullComponents.Add(typeof(EntityComponentType), nullComponent);
		}
		
		public EntityComponentType Get<EntityComponentType>() where EntityComponentType : CoreBehaviour {
			// Unregistered types throw instead of returning null.
			if(!nullComponents.ContainsKey(typeof(EntityComponentType))){
				throw new System.ArgumentException("Entity component: " + typeof(EntityComponentType).Name + " has not yet been registered with NullComponents");
			}
			return (EntityComponentType)(nullComponents[typeof(EntityComponentType)].Clone());
		}
	}
	
	public class NullComponentsLocator : ServiceLocator<NullComponents, NullNullComponents> { }
	
	/// <summary>
	/// Adds nothing to NullComponents, so it starts empty and Get throws for every type until
	/// something registers.
	/// </summary>
	public class NullNullComponents : NullComponents{}
}
