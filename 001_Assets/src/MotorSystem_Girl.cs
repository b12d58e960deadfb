/*
 * Registers the girl character's ten motor functions with the base MotorSystem. Each function is
 * paired with an integer that rises from 90 for blinking to 180 for hit reaction.
 */
using System;

using UnityEngine;



[System.Serializable]
public class GirlMotorSystem : MotorSystem
{

    public override void RegisterMotorFunctions()
    {
        Register(new MotorFunction_Blink(), 90);
        Register(new MotorFunction_Idle(), 100);
        Register(new MotorFunction_LongIdle(), 101);
        Register(new MotorFunction_Rotate(), 105);
        Register(new MotorFunction_Shake(), 110);
        Register(new MotorFunction_TouchReact(), 120);
        Register(new MotorFunction_Speak(), 130);
        Register(new MotorFunction_Celebrate(), 140);
        Register(new MotorFunction_React(), 150);
        Register(new MotorFunction_HitReact(), 180);
    }

}
