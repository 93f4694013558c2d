using UnityEngine;

/// \ingroup Chopper
/// \brief Chopper variants.
///
public class ChopperHandler
{
    public enum ChopperType
    {
    	Beginner,		  //!< Beginner Chopper
        SpaceHeli = Beginner,	  //!< Always open, as the Beginner
        DualRotor,		  //!< Dualrotor Chopper
        QuadBike = DualRotor,	  //!< Always open, as the Dualrotor
        Pro,			  //!< Pro Chopper
        RedSquirrel = Pro,	  //!< The Pro, shown as "Red Squirrel"
        UFO,			  //!< UFO Chopper
        Attack,			  //!< Attack Chopper
        SuperPro,		  //!< Super Pro Chopper
        NumberOfChopperTypes, //!< Total number of Chopper Types
        TotalChopperCount = NumberOfChopperTypes, //!< Same count
        Invalid		  //!< Invalid chopper type
    };


}
