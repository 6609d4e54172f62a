/*
 * Defines a closed set of achievement handles, each wrapping the identifier string that the
 * GAchievement overloads in GPlayService forward to Play Games.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GAchievement
{
	/// <summary>
	/// The constructor is private, so the five static fields are the only instances.
	/// </summary>
	private GAchievement(string id)
	{
		Id = id;
	}
	
	public static readonly GAchievement Easy = new GAchievement("ACHIEVEMENT_ID_EASY");
	public static readonly GAchievement GoodMan = new GAchievement("ACHIEVEMENT_ID_GOODMAN");
	public static readonly GAchievement Hero = new GAchievement("ACHIEVEMENT_ID_HERO");
	public static readonly GAchievement Master = new GAchievement("ACHIEVEMENT_ID_MASTER");
	public static readonly GAchievement God = new GAchievement("ACHIEVEMENT_ID_GOD");
	
	public string Id {
		get ;
		private set ;
	}
}
