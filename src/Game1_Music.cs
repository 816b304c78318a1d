/*
 * Controls the background music, the pause sound and the voice-over cues. Pause_Game and
 * UnPause_Game pause and resume all the music cues together, and unpausing also dismisses the
 * tutorial messages that paused the game. Create_Playlist builds the order of Tracks, and
 * Play_Music, polled each frame, starts the next playlist entry whenever the current music cue has
 * stopped playing. VO_Play and VO_Stop keep a single voice-over cue, so a new line cuts off the
 * one before it.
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
        private void Pause_Game()
        {
            if (Music.IsPlaying)
                Music.Pause();
            if (Music_Tutorial.IsPlaying)
                Music_Tutorial.Pause();
            if (Music_Ending.IsPlaying)
                Music_Ending.Pause();
            if (Music_Title.IsPlaying)
                Music_Title.Pause();

            if (Power_Build.IsPlaying)
                Power_Build.Pause();

            // The same pause sound plays both on pausing and on unpausing.
            MySoundBank.PlayCue("pause");
            Pause = true;
        }
        private void UnPause_Game()
        {
            // Resuming waits until the game either uses no save data or has its storage device
            // connected. While a device in use is missing, Pause and Guide_Paused stay set.
            if (!Uses_Data || (storagedevice != null && storagedevice.IsConnected))
            {
                // While Super_Pause is set, the level and tutorial tracks stay paused; the other
                // cues still resume.
                if (Music.IsPaused && !Super_Pause)
                    Music.Resume();
                if (Music_Tutorial.IsPaused && !Super_Pause)
                    Music_Tutorial.Resume();
                if (Music_Ending.IsPaused)
                    Music_Ending.Resume();
                if (Music_Title.IsPaused)
                    Music_Title.Resume();

                if (Power_Build.IsPaused)
                    Power_Build.Resume();

                // These are the tutorial messages that call Pause_Game when their slide-in ends,
                // so unpausing dismisses them and clears the tutorial flag that showed them.
                // Message_Dismiss only starts the exit stage, so no entry is removed and i stays
                // valid.
                for (int i = 0; i < Message.Count; i++)
                {
                    if (Message[i].Text == "SHOOT MAGIC ARROWS INTO MODIFIERS TO CREATE COMBOS")
                    {
                        Message_Dismiss(i);
                        Tutorial.Showing_Chain = false;
                    }
                    if (Message[i].Text == "YOU ARE INVINCIBLE FOR 1 MINUTE AND CANNOT LOSE")
                    {
                        Message_Dismiss(i);
                        Tutorial.Showing_Chain = false;
                    }
                    if (Message[i].Text == "PRACTICE COMBINING MAGIC AND MODIFIERS")
                    {
                        Message_Dismiss(i);
                        Tutorial.Showing_Chain = false;
                    }
                    if (Message[i].Text == "KILL QUICKLY FOR BIGGER CHAINS AND HIGHER SCORES")
                    {
                        Message_Dismiss(i);
                        Tutorial.Showing_Chain = false;
                    }
                    else if (Message[i].Text == "ACCURATE PERFORMANCE WILL INCREASE YOUR RANK")
                    {
                        Message_Dismiss(i);
                        Tutorial.Showing_Chain = false;
                    }
                    else if (Message[i].Text == "YOUR LIFE WILL BE LOWERED IF AN ENEMY ESCAPES")
                    {
                        Message_Dismiss(i);
                        Tutorial.Showing_Escape = false;
                    }
                    else if (Message[i].Text == "THE GAME IS OVER IF YOUR LIFE REACHES ZERO")
                    {
                        Message_Dismiss(i);
                        Tutorial.Showing_Escape = false;
                    }
                    else if (Message[i].Text == "USE DRAGONS TO CLEAR THE SCREEN AND GAIN SOME LIFE")
                    {
                        Message_Dismiss(i);
                        Tutorial.Showing_Dragon = false;
                    }
                }

                MySoundBank.PlayCue("pause");
                Pause = false;
                Guide_Paused = false;
            }
        }
        private void Create_Playlist()
        {
            List<string> Sorter = new List<string>();

            // Sorter is a working copy of Tracks that shrinks as entries are drawn from it.
            for (int i = 0; i < Tracks.Length; i++)
                Sorter.Add(Tracks[i]);

            Playlist = new List<string>();
            for (int i = 0; i < Tracks.Length; i++)
            {
                // In the tutorial the playlist keeps the order of Tracks. Otherwise each pass
                // takes a random remaining entry and removes it, giving a shuffle with no repeats;
                // with three tracks, Sorter goes from 3 to 2 to 1 entries.
                if (Tutorial.Active)
                    Playlist.Add(Sorter[i]);
                else
                {
                    int Index = MyMath.GetRandomInteger(0, Sorter.Count - 1);
                    Playlist.Add(Sorter[Index]);
                    Sorter.RemoveAt(Index);
                }
            }

            Track = 0;
        }
        private void Play_Music()
        {
            // No music starts after a win or a loss, or while music is off.
            if (!Lose && !Win && Music_Is_On)
            {
                if (Tutorial.Ending)
                {
                    // The tutorial track is fetched anew only when it is not already playing and
                    // the elf intro is over.
                    if (!Music_Tutorial.IsPlaying && !Elf.Intro)
                    {
                        Music_Tutorial = MySoundBank.GetCue("tutorial");
                        Music_Tutorial.Play();
                    }
                }
                else
                {
                    if (!Music.IsPlaying)
                    {
                        Music = MySoundBank.GetCue(Playlist[Track]);
                        Music.Play();
                        // Track wraps to 0 after the last entry. With three entries, playing index
                        // 2 sets Track to 3, which exceeds 2 and becomes 0. Playlist must hold at
                        // least one entry before this runs.
                        Track++;
                        if (Track > Playlist.Count - 1)
                            Track = 0;
                    }
                }
            }
        }

        private void VO_Play(string text)
        {
            VO.Stop(AudioStopOptions.Immediate);
            VO = MySoundBank.GetCue(text);
            VO.Play();
        }
        private void VO_Stop()
        {
            VO.Stop(AudioStopOptions.Immediate);
            // A fresh, unplayed cue is loaded so VO always holds a cue that later Stop and Play
            // calls can use.
            VO = MySoundBank.GetCue("GET READY");
        }
    }
}
