/*
 * Tests self-interaction. ComponentTest registers a handler for Start in CoreAwake, and in
 * CoreStart sends Start, with the game object's name, to its own object.
 */
using UnityEngine;
using Framework;

public class Start : CoreAction {
	
	public string name;
	
	public Start(CoreBehaviour sender, string name) : base(sender) {
		this.name = name;
	}
}

[AddComponentMenu("Scripts/Framework/Component Test")]
public class ComponentTest : CoreBehaviour {

	protected override void CoreAwake ()
	{
		// Handlers belong in CoreAwake, because AddActionHandler logs an error once awake is set.
		AddActionHandler<Start> (ReceiveStartedAction);
	}

	protected override void CoreStart ()
	{
		SelfInteract(new Start (this, name));
	}

	protected override void CoreUpdate ()
	{
	}

	protected void Log(string message){
		Debug.Log (message);
	}

	private void ReceiveStartedAction(Start started){
		Log ("Recevied started action.");
	}
	
}
