// Test driver: the game put together as Program.Main does, stepped frame by frame and played from the keyboard.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using AstroMatchLite;
using Gioco = AstroMatchLite.AstroMatchLite;

public sealed class Partita : IDisposable
{
    const BindingFlags Tutti = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    public readonly Gioco Game;
    readonly object platform;
    readonly MethodInfo eventi;
    readonly List<Keys> tasti;

    public Partita()
    {
        Game = new Gioco();
        VirtualGamePad.Attach(Game);
        platform = Campo(Game, "Platform");
        eventi = platform.GetType().GetMethod("SdlRunLoop", Tutti);
        tasti = (List<Keys>)Campo(platform, "_keys");
        Game.RunOneFrame();
    }

    /// <summary>
    /// Runs n frames: SDL's events, then one tick of the game at its fixed 60 Hz.
    /// </summary>
    public void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            eventi.Invoke(platform, null);
            Game.Tick();
        }
    }

    public void Seconds(double s)
    {
        Frames((int)(s * 60));
    }

    /// <summary>
    /// Presses the keys together, holds them a few frames, then lets go.
    /// </summary>
    public void Press(params Keys[] keys)
    {
        tasti.AddRange(keys);
        Frames(4);
        foreach (Keys k in keys)
            tasti.Remove(k);
        Frames(4);
    }

    public Screen[] Screens
    {
        get { return Gioco.TheScreenManager.GetScreens(); }
    }

    public Screen Top
    {
        get { return Screens.Last(); }
    }

    /// <summary>
    /// Plays frames until a screen of type T is on top and active; fails after the given seconds.
    /// </summary>
    public T WaitFor<T>(double seconds = 30) where T : Screen
    {
        for (int i = 0; i < seconds * 60; i++)
        {
            if (Top is T && Top.ScreenState == ScreenState.Active)
                return (T)Top;
            Frames(1);
        }
        throw new Exception("No " + typeof(T).Name + " came up; on top: " + string.Join(", ", Screens.Select(s => s.GetType().Name + " " + s.ScreenState)));
    }

    public bool Exiting
    {
        get { return (int)Campo(platform, "_isExiting") > 0; }
    }

    /// <summary>
    /// Reads a field of the game's own objects, public or not.
    /// </summary>
    public static object Campo(object o, string nome)
    {
        for (Type t = o as Type ?? o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(nome, Tutti);
            if (f != null)
                return f.GetValue(o is Type ? null : o);
        }
        throw new MissingFieldException(nome);
    }

    public void Dispose()
    {
        Game.Dispose();
    }
}
