// Stand-in for the iTween library (not its code): a turn is made at once, and a punch ends where it started.
using System;
using System.Collections;
using UnityEngine;

public static class iTween
{
    public enum LoopType { none, loop, pingPong }

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    // amount is in whole turns on each axis.
    public static void RotateBy(GameObject target, Vector3 amount, float time) => target.transform.Rotate(amount * 360);

    public static void RotateBy(GameObject target, Hashtable args) =>
        RotateBy(target, new Vector3(Turns(args, "x"), Turns(args, "y"), Turns(args, "z")), 0);

    static float Turns(Hashtable args, string axis) => args.ContainsKey(axis) ? Convert.ToSingle(args[axis]) : 0;
}

public static class iTweenExtensions
{
    public static void PunchScale(this GameObject target, Vector3 amount, float time, float delay) { }
}
