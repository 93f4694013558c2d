using UnityEngine;

/// \ingroup Chopper
/// \brief Chopper variants.
///
public class ChopperHandler
{
    public enum ChopperType
    {
    	Beginner,		  //!< Beginner Chopper
        DualRotor,		  //!< Dualrotor Chopper
        Pro,			  //!< Pro Chopper
        UFO,			  //!< UFO Chopper
        Attack,			  //!< Attack Chopper
        SuperPro,		  //!< Super Pro Chopper
        /// <summary>
        /// Equals the count of real types, 6, only while it directly follows them. Invalid lies
        /// beyond it.
        /// </summary>
        NumberOfChopperTypes, //!< Total number of Chopper Types
        Invalid		  //!< Invalid chopper type
    };


}
