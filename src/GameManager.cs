/*
 * Counts rounds won, reachable through a static field set in Awake.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{

	public static GameManager manager;

	public int roundsWon;

	private void Awake()
	{
		manager = this;
	}

	public void WinRound()
	{
		roundsWon++;
	}
}
