/*
 * Plain data holders for players. A base class carries the id, scene object, command type and
 * state. Two subclasses extend it, one for a card view and one for a table-row view. Each keeps
 * GameObject fields for its displayed values alongside integer tallies.
 */
using UnityEngine;

public class Player
{
	public int Player_ID;
	public GameObject PlayerObject;
    public tvout.TVOutEnumCommandType CommandType;
    public tvout.TVOutEnumPlayerState PlayerState;
}

public class PlayerCard : Player
{
   public GameObject Avatar;
   public GameObject Name;
   public GameObject Score;
   public GameObject Lifes;
   public GameObject Deaths;
   public GameObject Frags;
   public int Scores;
}

public class PlayerLine : Player
{
  public int PlaceInGame;
  public GameObject Place;
  public GameObject ID;
  public GameObject Name;
  public GameObject Score;
  public GameObject Shots;
  public GameObject Hits;
  public GameObject Frags;
  public GameObject Accuracy;
  public GameObject Captures;
  public GameObject Hits_taken;
  public GameObject Deaths;
  public GameObject Efficiency;
  
  public int Hit_in_Base = 0;
  public int CapturesCP = 0;
}
