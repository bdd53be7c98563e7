/*
 * Extensions that deliver framework actions to every CoreBehaviour on a GameObject, and that walk
 * or measure transform hierarchies. CoreBehaviour's SelfInteract and DirectInteract route through
 * Interact.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;
using Framework;
using Framework.InteractionSystem;
using System.Collections.Generic;

namespace Framework{
	public static class GameObjectExtender{
		/// <summary>
		/// Each CoreBehaviour gives the requester every action type it handles, naming itself as
		/// the receiver.
		/// </summary>
		public static void RequestExpose(this GameObject gameObject, Interactable requester){
			foreach(CoreBehaviour component in gameObject.GetComponents<CoreBehaviour>()){
				component.RequestExpose(requester);
			}
		}
		
		/// <summary>
		/// Offers the action to every CoreBehaviour on the object, the sender included. Returns
		/// true if any of them has a handler for the action's exact type.
		/// </summary>
		public static bool Interact(this GameObject gameObject, Actionlike action){
			int numActions = 0;
			try{

				foreach(CoreBehaviour component in gameObject.GetComponents<CoreBehaviour>()){
					if(component.Receive(action)){
						++numActions;
					}
				}
			}catch(System.NullReferenceException e){
				// The exception is rethrown only if both the object and its component array exist.
				// Otherwise it is logged and swallowed, and the result counts only the handlers
				// that ran before it.
				Debug.LogError("gameObject: " + (gameObject != null));
				if(gameObject != null){
					Debug.LogError("coreBehaviour: " + (gameObject.GetComponents<CoreBehaviour>() != null));
					if(gameObject.GetComponents<CoreBehaviour>() != null){
						Debug.LogError ("A null reference exception occured during an Action call. This was not related to the interaction system. Check your code.");
						throw e;
					}
				}
			}
			return numActions > 0;
		}

		/// <summary>
		/// Depth-first search that tests the node before its children, so the first match in child
		/// order wins; returns null if nothing matches.
		/// </summary>
		public static Transform FindChildRecursively(this Transform transform, string targetName){
			if(transform.name == targetName){
				return transform;
			}
			for(int i = 0; i < transform.childCount; ++i){
				Transform t = FindChildRecursively(transform.GetChild(i), targetName);
				if(t != null){
					return t;
				}
			}
			return null;
		}

		/// <summary>
		/// Every leaf has a Transform, so this returns the whole hierarchy whatever tag is given.
		/// </summary>
		public static List<Transform> GetChildrenRecursively(this Transform parent, string tag = ""){
			return GetChildrenRecursively<Transform>(parent, tag);
		}

		/// <summary>
		/// Returns children before their parent. Nodes that have children are always included, and
		/// a leaf is dropped only if it lacks ComponentType, tag is non-empty and tag differs from
		/// its own.
		/// </summary>
		public static List<Transform> GetChildrenRecursively<ComponentType>(this Transform parent, string tag = ""){
			if(parent.childCount > 0){
				List<Transform> children = new List<Transform>();
				for(int i = 0; i < parent.childCount; ++i){
					children.AddRange(GetChildrenRecursively<ComponentType>(parent.GetChild(i), tag));
				}
				children.Add(parent);
				return children;
			}else if(parent.GetComponent<ComponentType>() == null &&
			         tag != string.Empty && tag != parent.tag){
				return new List<Transform>();
			}else{
				List<Transform> root = new List<Transform>();
				root.Add (parent);
				return root;
			}
		}

		/// <summary>
		/// Ignores rotation. A (0.5,1,1) child under a (2,2,2) root gives (1,2,2).
		/// </summary>
		public static Vector3 GetWorldScale(this Transform transform){
			if(transform.parent != null){
				return Vector3.Scale(transform.localScale, transform.parent.GetWorldScale());
			}else{
				return transform.localScale;
			}
		}

		public static void SetWorldScale(this Transform transform, Vector3 scale){
			Vector3 parentScale = transform.parent != null ? transform.parent.GetWorldScale () : Vector3.one;
			// For a parent world scale of 2 and a wanted scale of 1, localScale becomes 0.5.
			transform.localScale = Vector3.Scale (new Vector3 (1 / parentScale.x, 1 / parentScale.y, 1 / parentScale.z), scale);
		} 
	}
}
