/*
 * Holds per-gun inspector values for shot damage, reload and re-attack timing, shock, recoil and
 * ammo counts.
 */
using UnityEngine;

public class GunInfo : MonoBehaviour {
    public int normalShotDame;
    public int headShotDame;
    public float reloadTime;
    public float reAttack;
    public float shock;
    public float recoil;

    public int armo;
    public int ammoSec;
    public int oneAmmo;

}
