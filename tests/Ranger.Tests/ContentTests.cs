/*
 * Checks that level content and play effects reach the game. The first test reads the level image
 * that the game loaded, works out from its pixels the monsters that each column should give,
 * matches them with the parsed pits, and then waits for the first column that holds a monster to
 * spawn. The second paints the backgrounds half white and half black, and checks the pixels of the
 * finished frame before and after a fire is added.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace Ranger.Tests
{
    public class ContentTests
    {
        [Fact]
        public void A_level_image_becomes_spawn_steps_that_stream_in_as_enemies()
        {
            using Run run = new Run(trial: false);
            run.ToPlay(0);
            Texture2D image = run.Get<Texture2D>("Image_Level");
            Color[] pixels = new Color[image.Width * image.Height];
            image.GetData(pixels);
            pit[] pits = run.Get<pit[]>("Pit");
            // One pit for each column of the image.
            Assert.Equal(image.Width, pits.Length);
            int first = -1;
            for (int i = 0; i < image.Width; i++)
            {
                List<(int, float, float)> expected = new List<(int, float, float)>();
                for (int j = 0; j < image.Height; j++)
                    if (pixels[i + j * image.Width] != Color.White)
                        expected.Add((j, pixels[i + j * image.Width].G, pixels[i + j * image.Width].B));
                // A pixel in row j that is not white gives a monster whose Type is j, whose Y is
                // its green and whose X is its blue.
                Assert.Equal(expected, pits[i].Monster.ConvertAll(m => (m.Type, m.Y, m.X)));
                if (first < 0 && expected.Count > 0) first = i;
            }
            Assert.True(first >= 0);
            // Allows 30 frames for each column up to the first one that holds monsters, plus two
            // more: for first = 3 that is 150 frames.
            run.Until(() => run.Get<int>("Enemy_Second") == first, 30 * (first + 2));
            // FindAll keeps only the enemies whose type appears in that column, so other enemies
            // don't matter; those kept must match the column's types in the same order.
            Assert.Equal(pits[first].Monster.ConvertAll(m => (enemy_type)m.Type), run.Get<List<enemy>>("Enemy").ConvertAll(e => e.Type).FindAll(pits[first].Monster.ConvertAll(m => (enemy_type)m.Type).Contains));
        }

        [Fact]
        public void Play_frames_draw_through_the_colour_and_the_fire_effect()
        {
            using Run run = new Run();
            run.ToPlay(1);
            // Backgrounds white on the left half and black on the right.
            Color[] half = new Color[1280 * 720];
            for (int i = 0; i < half.Length; i++)
                half[i] = i % 1280 < 640 ? Color.White : Color.Black;
            foreach (Texture2D background in run.Get<Texture2D[]>("image_background"))
                background.SetData(half);
            run.Frames(2);
            // With no fire on screen, Waves stays at zero.
            Assert.Equal(0f, run.Get<float>("Waves"));
            // The colour effect tints the white half with the lighting layer.
            Color[] screen = run.Screen();
            // The pixel at x 400, y 560 lies in the white half.
            Assert.NotEqual(Color.White, screen[560 * 1280 + 400]);
            run.Get<List<fire>>("Fire").Add(new fire(new Vector2(100, 650), Vector2.Zero));
            run.Frames(2);
            Assert.True(run.Get<float>("Waves") > 0);
            // The fire effect bends the edge between the halves into a wave.
            screen = run.Screen();
            HashSet<int> edges = new HashSet<int>();
            // For rows 330 to 590 in steps of 10, FindIndex searches x 540 to 739 for the first
            // pixel with red below 100, and subtracting the start of the row turns the index into
            // an x. A straight edge would give one x for every row.
            for (int y = 330; y < 600; y += 10)
                edges.Add(Array.FindIndex(screen, y * 1280 + 540, 200, c => c.R < 100) - y * 1280);
            Assert.True(edges.Count > 1);
        }
    }
}
