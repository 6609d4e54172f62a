/*
 * Holds the one leaderboard handle whose Id the GLeaderboard overloads of GPlayService pass on to
 * Play Games.
 */
using UnityEngine;

public class GLeaderboard{

	private GLeaderboard(string id)
	{
		Id = id;
	}
	
	public static readonly GLeaderboard StarScore = new GLeaderboard("LEADERBOARD_ID_STARSCORE");
	
	public string Id {
		get ;
		private set ;
	}
}
