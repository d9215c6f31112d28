/*
 * Runs named repeating timers as coroutines on one MyTimers component and tracks them in a static
 * list so they can be stopped by name. AddTimer depends on Awake having already stored the shared
 * instance. Each timer waits its interval, asks the state callback for the current state, and
 * calls the tick callback only when that state is tsStart. Destroying the component stops every
 * tracked timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyTimer {

	 public IEnumerator E;
	 public string TimerName;
}

public class MyTimers : MonoBehaviour {

   private static MonoBehaviour instance = null;

   static List<MyTimer> TimerList = new List<MyTimer>();
   
   public static void AddTimer( string ATimerName 
	                                       , float AInterval 
	       		                           , TOnTimerTick ATimerTick
	       								   , TOnTimerState ATimerState )
   {
     var ATimer = new MyTimer();
	 ATimer.TimerName = ATimerName;
     ATimer.E = MyTimerEvent( AInterval , ATimerTick , ATimerState ); 	   
     instance.StartCoroutine( ATimer.E );
	 TimerList.Add( ATimer );
   }

   public static void DeleteTimer( string ATimerName )
   {
	 for ( int i = 0 ; i < TimerList.Count ; i++ )
	 {
		var ATimer = TimerList[i];
	    // Stops only the first timer with a matching name, so other timers with the same name keep
	    // running.
	    if ( ATimer.TimerName == ATimerName ) 
		{
          instance.StopCoroutine( ATimer.E );
	 	  TimerList.Remove( ATimer );
		  break;
		}
		}
    }
    
    public static event TOnTimerTick OnBusyTimerTick;
	public static event TOnTimerState OnBusyTimerState;

    void Awake() 
	{
	   instance = this;
	   TimerList.Clear();
	}

	void Start () 
	{
	}
	
	void Update () 
	{
	}
	
	void OnDestroy () 
	{
		for ( int i = 0 ; i < TimerList.Count ; i++ )
		{
		   var ATimer = TimerList[i];
           instance.StopCoroutine( ATimer.E );	
		   ATimer = null;
		}
		TimerList.Clear();
	}
	
    static IEnumerator MyTimerEvent( float AInterval
	                               , TOnTimerTick AOnTimerTick
	       						   , TOnTimerState AOnTimerState )
    {
	    // Without a state callback, ts stays tsStart and the timer ticks every interval.
	    var ts = TimerState.tsStart;
        while ( true )
		{
	      yield return new WaitForSeconds( AInterval );
	     	
	      if ( AOnTimerState != null ) AOnTimerState(out ts);
	      if (( ts == TimerState.tsStart) && ( AOnTimerTick != null ))
	        AOnTimerTick();		
		}
    }
}
