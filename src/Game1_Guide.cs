/*
 * Shows a queued error or warning through the platform's message box, spread over several frames.
 * Error_Call records the request in the shared Error object. Error_Show is called repeatedly: it
 * opens the box once the Guide is free, then waits for the asynchronous result and acts on it by
 * title. A confirmed warning resets the audio and returns to the title screen, and the storage
 * titles clear the save-data flags so that storage is chosen again.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;

namespace Ranger
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        private void Error_Call(PlayerIndex player, string title, string text, List<string> buttons, MessageBoxIcon alert)
        {
            // Requested marks that the box still has to be opened, and Show stays true until its
            // result has been handled.
            Error.Player = player;
            Error.Show = true;
            Error.Requested = true;
            Error.Title = title;
            Error.Text = text;
            Error.Buttons = buttons;
            Error.Alert = alert;
        }
        private void Error_Show()
        {
            if (Error.Show)
            {
                if(!Guide.IsVisible && Error.Requested)
                {
                    try
                    {
                        // BeginShowMessageBox can throw when the Guide cannot take the request;
                        // the empty catch leaves Requested true, so the next call tries again.
                        Error.Result = Guide.BeginShowMessageBox(Error.Player, Error.Title, Error.Text, Error.Buttons, 0, MessageBoxIcon.Alert, null, null);
                        Error.Requested = false;
                    }
                    catch
                    { }
                }
                if (!Error.Requested && Error.Result.IsCompleted)
                {
                    int? Choice = null;
                    if (Error.Title == "WARNING")
                    {
                        Choice = Guide.EndShowMessageBox(Error.Result);
                        if (Choice != null)
                        {
                            // Button index 1 confirms the warning. Each stopped cue is replaced
                            // with a fresh one from the sound bank, because an XNA cue that has
                            // been stopped cannot be played again.
                            if (Choice == 1)
                            {
                                Power_Build.Stop(AudioStopOptions.Immediate);
                                Power_Build = MySoundBank.GetCue("power_build");

                                Music.Stop(AudioStopOptions.Immediate);
                                Music = MySoundBank.GetCue("track0");

                                Music_Tutorial.Stop(AudioStopOptions.Immediate);
                                Music_Tutorial = MySoundBank.GetCue("tutorial");

                                Music_Ending.Stop(AudioStopOptions.Immediate);
                                Music_Ending = MySoundBank.GetCue("ending");

                                VO_Stop();

                                for (int i = 0; i < Message.Count; i++)
                                    Message_Dismiss(i);

                                FadeTo(state.Title);
                            }
                        }
                    }
                    else if (Error.Title == "Select Storage Device" || Error.Title == "Memory Unit Removed")
                    {
                        // Memory Unit Removed also sets No_Load. Both storage titles clear
                        // DataLoaded and StorageDeviceSelected so the storage flow starts over.
                        if (Error.Title == "Memory Unit Removed")
                            Error.No_Load = true;
                        DataLoaded = false;
                        StorageDeviceSelected = false;
                    }
                    else
                        Guide.EndShowMessageBox(Error.Result);

                    Error.Show = false;
                }
            }
        }
    }
}
