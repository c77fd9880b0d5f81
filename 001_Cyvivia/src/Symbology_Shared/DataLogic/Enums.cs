/*
 * Datalogic scanner options with explicit values, so numbers hold even if members move; None or
 * NoDelay is 0, the default, in each.
 */
using System;

namespace Symbology_Shared.DataLogic
{
    [Serializable]
    public enum LengthControlMode
    {
        None = 0,
        OneFixed = 1,
        TwoFixed = 2,
        Range = 3
    }

    [Serializable]    
    public enum SendCodeID
    {
        None = 0,
        DLM_ID_Before = 1,
        AIM_ID_Before = 2,
        UserDefined_ID_Before = 3,
        DLM_ID_After = 4,
        UserDefined_ID_After = 5
    }

    [Serializable]
    public enum TargetMode
    {
        NoDelay = 0,
        SpotTimeout = 1,
        ReleaseTimeout = 2
    }
}
