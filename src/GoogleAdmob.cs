/*
 * An empty class whose constructor does nothing.
 */
using UnityEngine;


public class GoogleAdmob{

	public GoogleAdmob() {
		 
	}
}
