// Stand-in for the shooting kit that Hit_Body and the HUD build on, not the kit itself: a gun that
// raycasts along the Player's facing, bullet hit handlers and health, with only the members that
// the game calls.
using System;
using UnityEngine;

public class AS_Bullet : MonoBehaviour { }

/// <summary>Receives the hits on its object; RootObject is the body it belongs to.</summary>
public class AS_BulletHiter : MonoBehaviour {
	public GameObject RootObject;
	public AudioClip Sound;

	public virtual void OnHit(RaycastHit hit, AS_Bullet bullet) { }

	public void AddAudio(Vector3 point) {
		AudioSource.PlayClipAtPoint(Sound, point);
	}
}

public class Status : MonoBehaviour {
	public int hp = 100;

	public void ApplyDamage(int damage, Vector3 force, int suffer) {
		hp -= damage;
		Console.WriteLine(name + " takes " + damage + " damage");
		if (hp <= 0) {
			Console.WriteLine(name + " dies");
			Destroy(gameObject);
		}
	}
}

public class Gun : MonoBehaviour {
	public bool Zooming;
	public int ZoomLevel;
	public AudioClip SoundFire;
}

/// <summary>On the Player, with its AS_Bullet; the HUD sends it Shoot, Zoom and ZoomAdjust.</summary>
public class GunHanddle : MonoBehaviour {
	public Gun CurrentGun;

	void Shoot() {
		AudioSource.PlayClipAtPoint(CurrentGun.SoundFire, transform.position);
		RaycastHit hit;
		if (Physics.Raycast(transform.position, transform.forward, out hit)) {
			foreach (AS_BulletHiter hiter in hit.collider.gameObject.GetComponents<AS_BulletHiter>()) {
				hiter.OnHit(hit, gameObject.GetComponent<AS_Bullet>());
			}
		}
	}

	void Zoom() {
		CurrentGun.Zooming = !CurrentGun.Zooming;
		Console.WriteLine(CurrentGun.Zooming ? "scope in" : "scope out");
	}

	void ZoomAdjust(int delta) {
		CurrentGun.ZoomLevel += delta;
		Console.WriteLine("scope zoom " + CurrentGun.ZoomLevel);
	}
}
