/*
 * Exposes a platform-specific EXIT code through a lazily created ExitBase instance. The first read
 * of Exit.EXIT asks ClassLoader for the target class named "Exit", caches it, logs both version
 * strings and returns its EXIT field. ExitPlatform supplies 0, and ExitAndroid reads the value
 * from a Java class when ClassLoader reports it is included.
 */
using System;
using UnityEngine;
using DraveLio.Internal;

namespace DraveLio
{
	/**
    * @brief Exit class against application exit
    */
    public class Exit
    {
    	public Exit() {}
    	private static readonly string VERSION = "1.0.0.4000";

        /**
        * @brief EXIT value like the standard of immediately terminate the app.
        */
        public static int EXIT
        { 
            get{ return ExitImpl.EXIT; }
        }

        private static ExitBase exit;

        private static ExitBase ExitImpl
        { 
            get{
            // Created once on first access; later reads reuse the cached instance.
            if (exit == null) { 

                exit = ClassLoader.GetTargetClass ("Exit") as ExitBase;
    		Log.Debug ("[Exit] LORBEVEXUnity Version : " + VERSION + "(" + exit.VERSION + ")") ; 
            }
            return exit;
        }}
    }
    public abstract class ExitBase
    {
        public string VERSION;
        public int EXIT;   
    }

	public class ExitPlatform: ExitBase
	{
		public ExitPlatform(): base()
		{
			VERSION = "0.0.0.0000";
			EXIT = 0;
		}
	}

    public  class ExitAndroid : ExitBase
    {
    	private AndroidJavaClass exitClass;
	    private readonly string javaClassName = "com.fenreto.uiview.Exit";

    	public ExitAndroid():base()
    	{
    		// If the kit is absent, EXIT keeps its default of 0 and VERSION stays null.
    		if(ClassLoader.ContainsKit (javaClassName))
	        {
				exitClass = new AndroidJavaClass (javaClassName); 
				VERSION = "1.0.0.4000";
				EXIT = exitClass.GetStatic<int> ("EXIT");
	        }
	        else
	        {
	            Log.Warning("[ExitAndroid] Android ExitKit is not included");
	        }
    	}
    }
}
