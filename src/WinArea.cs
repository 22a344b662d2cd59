/*
 * Ends the round when an object tagged "Duck" collides, then disables the collider so it cannot
 * fire again.
 */
using UnityEngine;

public class WinArea : MonoBehaviour
{

	public Collider2D colliderBox;

	private void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.tag == "Duck")
		{
			GameManager.manager.WinRound();
			colliderBox.enabled = false;
		}
	}
}
