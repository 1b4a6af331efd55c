/*
 * Acts as a lane's catch zone: signs entering its trigger are held in signInList until the player
 * clicks or they leave. A click scores each held sign that Catch accepts and crashes on the rest.
 * A sign that leaves uncaught causes a crash only if its isTrue flag marks it as belonging to this
 * lane.
 */
using System.Collections.Generic;
using UnityEngine;

public class SignButtonBihaviour : MonoBehaviour {
	public TypeSign typeSign;
	private List<SignMover> signInList;
	public TapGameBihaviour gameBihaviour;

	private void Awake() {
		signInList = new List<SignMover>();
	}

	void Update () {
		
	}

	private void AddPoint(TypeSign type) {
		gameBihaviour.OnAddPoint(type);
	}

	private void AddCrash() {
		JoltBihaviour.instance.Jolt();
		gameBihaviour.OnCrash();
	}
		
	public void SetTypeSign(int i) {
		typeSign = (TypeSign)i;
	}

	private void OnTriggerEnter(Collider col) {
		signInList.Add(col.gameObject.GetComponent<SignMover>());
	}

	private void OnTriggerExit(Collider col) {
		var sign = signInList.Find(a => a == col.gameObject.GetComponent<SignMover>());
		if(sign != null) {
			if(sign.isTrue) {
				AddCrash();
			}
			signInList.Remove(sign);
		}
		// Every exiting sign is removed from the shared list at once and destroyed half a second
		// later.
		col.gameObject.GetComponent<SignMover>().DestroyFalse(0.5f);
	}

	public void Click() {
		if(signInList.Count > 0) {
			foreach(var sign in signInList) {
				if(sign != null) {
					if(sign.Catch(typeSign)) {
						AddPoint(sign.type);
						sign.DestroyTrue();
					} else {
						sign.DestroyFalse();
						AddCrash();
					}
				}
			}
			signInList.Clear();
		}
	}
}
