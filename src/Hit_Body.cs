/*
 * Damages the root's Status when present, reports to "stats" and spawns blood; hit audio and base
 * handling run either way.
 */
using UnityEngine;

public class Hit_Body : AS_BulletHiter {

	public override void OnHit(RaycastHit hit, AS_Bullet bullet )
	{
		if (RootObject.GetComponent<Status>())
		{
			// Integer Random.Range excludes its maximum, so the last argument is 0 or 1.
			RootObject.GetComponent<Status>().ApplyDamage(100, bullet.transform.forward * Random.Range(50,150), Random.Range(0,2));
			GameObject.Find("stats").SendMessage("target", 1);
            GameObject.Find("stats").SendMessage("nextWolf");
            Instantiate(Resources.Load("blood"), hit.collider.transform.position, Quaternion.identity);

        }
		AddAudio(hit.point);
		base.OnHit(hit, bullet);
	}

}
