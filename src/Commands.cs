/*
 * Plain data holders for a team: the base class keeps its identity, scene objects and score, and
 * two subclasses add a game-view position or statistic-table objects and a place.
 */
using tvout;

using System;
using System.Net.Sockets;




using UnityEngine;
using UnityEngine.UI;


public class Commands
{
	public string UnicName;
	public GameObject ObgectPrefab;
	public TVOutEnumCommandType CommandType;
	
	public bool InGame;
	public bool CommandInScenary;

	
	public GameObject CommandName;
    public GameObject CommandScore;

    public Int32 PlayerCountInCommand;
	
    
    /// <summary>
    /// MainScript copies these two values, matched by CommandType, into the last-game statistic
    /// frames.
    /// </summary>
    public String CommandName_str;
    public Int32 CommandScore_int;
	
}





public class CommandBlockGame : Commands
{
    public Single BlockPositionX;
}




public class CommandBlockStatistic : Commands
{
	public GameObject BlockSkin;
	public GameObject CommandPlace;
	public Int32 Place;
	
	public GameObject CountWinCup;
	public GameObject CountDestroyBase;
}
