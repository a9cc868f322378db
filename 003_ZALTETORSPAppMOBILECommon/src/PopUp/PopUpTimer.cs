/*
 * Debounces taps for each instance: a successful call blocks later calls until a one-shot
 * dispatcher timer re-enables them.
 */
namespace ZALTETOR.SPApp.MOBILE.Common.PopUp;

using System;
using Microsoft.Maui.Dispatching;

public class PopUpTimer
{

    public bool PopUpIsExecuteCommand(string arg,double sec = 0.5)
    {
        if (!this.IsBtnClick)
        {
            Log.ConsoleLog.WriteLine(" button skip :" + arg);
            return false;
        }
        // With the default 0.5, calls at 0 s and 0.3 s return true then false, and a call after
        // about 0.5 s returns true again.
        this.IsBtnClick = false;
        IDispatcherTimer timer = Application.Current.Dispatcher.CreateTimer();
        timer.Interval = TimeSpan.FromSeconds(sec);
        EventHandler? tick = null;
        tick = (s, e) =>
        {
            timer.Stop();
            timer.Tick -= tick;
            this.IsBtnClick = true;
        };

        timer.Tick += tick;
        timer.Start();

        return true;
    }

    bool IsBtnClick { get; set; } = true;
}
