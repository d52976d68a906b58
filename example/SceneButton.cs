// A button that a Unity scene wires to a method in the inspector (the choose and price buttons,
// the lane arrows, the map's close): a click calls that method on its target, handing it the
// button where the method takes one.
using UnityEngine;

public class SceneButton : MonoBehaviour
{
	public MonoBehaviour target;
	public string method;

	void OnClick()
	{
		target.SendMessage(method, gameObject, SendMessageOptions.RequireReceiver);
	}
}
