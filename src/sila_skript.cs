/*
 * Holds per-object settings for other scripts to read: a force value defaulting to 1 and a flag.
 */
using UnityEngine;

public class sila_skript : MonoBehaviour {

	public float sila_objektu=1;
	public bool odpadni_po_dotyku;
}
