/*
 * Draws one frame, either for gameplay or for the level editor, chosen by the editor flag. In
 * gameplay mode the world and HUD are drawn into the render target rTrg. The back buffer is then
 * selected and rTrg's texture is copied to it, faded by start_count. Each explosion near the ship
 * redraws that texture through bumEffect, and pause or death redraws it through pauseEffect with a
 * menu on top, before the optional bloom pass. In editor mode everything goes straight to the back
 * buffer: a reference grid, the preset palette, the current wave's objects, trigger links and
 * numeric labels.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Epsilon
{
    public partial class GameManager : Microsoft.Xna.Framework.DrawableGameComponent
    {
		public void DrawGameplay(GameTime gameTime)
		{				
         Color color = new Color();
         color.R=20;color.G=20;color.B=220;color.A=60;// Vectors color

	      // Gameplay drawing goes into rTrg so the finished frame can later be drawn again through
	      // shader passes. Clearing to black gives the starfield an empty background. This runs in
	      // editor mode as well, but the editor branch switches straight back to the back buffer.
	      GraphicsDevice.SetRenderTarget(0, rTrg);//
	      GraphicsDevice.Clear(Color.Black);
			
			// The gameplay branch ends with the shader and bloom passes; the editor branch below
			// uses none of them.
			if(!editor)
			{
            spriteBatch.Begin();
            // The starfield is drawn first so everything after it overlays it. Its sprite batch is
            // closed before lineBatch opens, so the two batches never interleave.
            starfield.Draw(spriteBatch, starTexture ,k_width, k_height);
            spriteBatch.End();

            lineBatch.Begin();
            // The loop runs 21 times (i = 0..20) and lays two scrolling grids over each other: a
            // blue one with 40-pixel spacing and a cyan one with 45-pixel spacing. Horizontal
            // lines move down by offset_y and vertical lines move left by offset_x. For example,
            // with i = 5 and offset_y = 3, the horizontal lines fall at y = 203 and y = 228.
            for(int i=0;i<=20;++i)
			   {
				   // The colour is set again on every pass because the cyan grid below overwrites
				   // it within the same iteration.
				   color.R=20;color.G=20;color.B=220;color.A=20;
				   lineBatch.DrawLine(new Vector2(0,  i*40+offset_y), new Vector2(800, i*40+offset_y), color);// Field cellls (Fixed)
				   lineBatch.DrawLine(new Vector2(i*40 - offset_x, 0), new Vector2(i*40 - offset_x,600) , color);// Field cellls (Fixed)
			   
				   //show line every cell
				   color.R=20;color.G=220;color.B=220;color.A=30;
				   lineBatch.DrawLine(new Vector2(0,  i*45+offset_y), new Vector2(800, i*45+offset_y), color);
				   lineBatch.DrawLine(new Vector2(i*45 - offset_x, 0), new Vector2(i*45 - offset_x,600) , color);
			   }				

			
			//draw mines
			foreach ( Mine mine in minesList) mine.Draw(gameTime,lineBatch);

			// draw prizes
			foreach ( Prize pri in prizesList) if(pri.wave==wave) pri.Draw(gameTime,lineBatch,editor);
			
			//draw ship
			if(!ship.dead&&screen==screen_kind.Gameplay&&level<31)ship.Draw(gameTime,lineBatch);
			
			//draw shots
         foreach ( Shot shot in shotsList) shot.Draw(gameTime,lineBatch);
			// draw lasers
         foreach ( Laser laser in lasersList) 
         {   
            // Lasers are drawn after shots and before walls, so walls overlap them.
            laser.Draw(gameTime,lineBatch);
          }		
			// draw walls
			foreach ( Wall wall in wallsList) 
			{
                // A visible wall is drawn if it belongs to the current wave or has triger_id 0;
                // walls with triger_id 0 show in every wave.
                if (((wall.wave == wave) || (wall.triger_id==0)) && (!wall.hidden)) wall.Draw(gameTime, lineBatch);
				// A hidden wall is still drawn while its hide_count is below 100, whatever its
				// wave. The two tests exclude each other through hidden, so no wall is drawn
				// twice.
				if(wall.hide_count<100 && wall.hidden) wall.Draw(gameTime, lineBatch);
				}

			//draw enemies
			foreach ( Enemy enemy in enemysList) if(enemy.wave == wave) enemy.Draw(gameTime,lineBatch);
			
			
			//draw platicle
			foreach ( particle part in partList) part.Draw(gameTime,lineBatch);
						
			if(!editor)		
            {
                // Mouse coordinates are divided by k_width and k_height to map window pixels back
                // into the game's own coordinate space, which the HUD below scales up by the same
                // factors. For example, with k_width = 1.6, a mouse X of 640 becomes 400. Three
                // concentric six-sided outlines of radius 8, 7 and 9 form the cursor.
                lineBatch.DrawPolygon(VectorPolygon.CreateCircle(new Vector2(Mouse.GetState().X / k_width, Mouse.GetState().Y / k_height), 8, 6), Color.Red, true);
                lineBatch.DrawPolygon(VectorPolygon.CreateCircle(new Vector2(Mouse.GetState().X / k_width, Mouse.GetState().Y / k_height), 7, 6), Color.Red, true);
                lineBatch.DrawPolygon(VectorPolygon.CreateCircle(new Vector2(Mouse.GetState().X / k_width, Mouse.GetState().Y / k_height), 9, 6), Color.Firebrick, true);
            }
            // lineBatch is closed here so the HUD sprite batch can start.
            lineBatch.End();

			//HUD and Messages
            spriteBatch.Begin();
            // Level 31 replaces the HUD with a credits roll. Each line's y is its base height
            // minus count * 0.5, scaled by k_height, so the text rises half a unit per count step.
            // For example, at count = 400 the first line sits at 680 - 200 = 480.
            if (level == 31)
            {
                spriteBatch.DrawString(font, "Well Done !", new Vector2(50 * k_width, 680 * k_height - count * 0.5f * k_height), Color.RoyalBlue, 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, "All Levels Completed !", new Vector2(50 * k_width, 720 * k_height - count * 0.5f * k_height), Color.LightPink, 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, "You Are Realy Hardcore Player !!!", new Vector2(50 * k_width, 760 * k_height - count * 0.5f * k_height), Color.LightSeaGreen, 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, "Credits", new Vector2(50 * k_width, (880 - count * 0.5f) * k_height), Color.RoyalBlue, 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, "Programming And Level Design By Ivan Example", new Vector2(50 * k_width, 920 * k_height - count * 0.5f * k_height), Color.LightGreen, 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, "Beta Testers", new Vector2(50 * k_width, 1020 * k_height - count * 0.5f * k_height), Color.RoyalBlue, 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, "Anna Example", new Vector2(50 * k_width, 1060 * k_height - count * 0.5f * k_height), Color.LightGreen, 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, "Peter Example", new Vector2(50 * k_width, 1100 * k_height - count * 0.5f * k_height), Color.LightGreen, 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, "Oleg Example", new Vector2(50 * k_width, 1140 * k_height - count * 0.5f * k_height), Color.LightGreen, 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, "Sergei Example", new Vector2(50 * k_width, 1180 * k_height - count * 0.5f * k_height), Color.LightGreen, 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, "Powered By XNA GameStudio 3.1", new Vector2(50 * k_width, 1280 * k_height - count * 0.5f * k_height), Color.RoyalBlue, 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, "Made With Microsoft Visual C# 2008", new Vector2(50 * k_width, 1320 * k_height - count * 0.5f * k_height), Color.RoyalBlue, 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, "Copyright (C) Microsoft Corporation", new Vector2(50 * k_width, 1360 * k_height - count * 0.5f * k_height), Color.LightGreen, 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, "Visit Our Site To Find Some Fun RetroGames", new Vector2(50 * k_width, 1460 * k_height - count * 0.5f * k_height), Color.RoyalBlue, 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, "www.BradeRio.example", new Vector2(50 * k_width, 1500 * k_height - count * 0.5f * k_height), Color.LightPink, 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, "See Ya !!!", new Vector2(50 * k_width, 1560 * k_height - count * 0.5f * k_height), Color.LightPink, 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
            }

            // Score effects get the scale factors as a vector so they can place and size
            // themselves in the same scaled space.
            foreach (ScoreFX fx in scorefxList) fx.Draw(gameTime, spriteBatch, font, new Vector2(k_width, k_height));

            // Score, energy and lives appear only on the gameplay screen and not during the
            // credits level.
            if(screen==screen_kind.Gameplay&&level<31)
			{
            spriteBatch.DrawString(font, "Score " + disp_score, new Vector2(600 * k_width, 30 * k_height), Color.RoyalBlue, 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, "Energy " + ship.energy, new Vector2(60 * k_width, 30 * k_height), Color.LightCoral, 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, "Lives " + ship.lives, new Vector2(60 * k_width, 50 * k_height), Color.LightPink, 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
			}
            // The stage-clear text needs both completed and a living ship. "Hit Space To Continue"
            // uses a fixed 0.7 alpha argument, while the argument for "Stage Clear" grows with
            // comp_count and reaches 1.0 at comp_count = 100.
            if (completed&&!ship.dead)
            {
                spriteBatch.DrawString(font, "Hit Space To Continue", new Vector2(240 * k_width, 340 * k_height), new Color(Color.RosyBrown.R, Color.RosyBrown.G, Color.RosyBrown.B, 0.7f), 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, "Stage Clear", new Vector2(305 * k_width, 240 * k_height), new Color(Color.RosyBrown.R, Color.RosyBrown.G, Color.RosyBrown.B, comp_count * 0.01f), 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
            }

            // The level title shows while count is 199 or less. Its alpha argument (200 - count) *
            // 0.005 runs from 1.0 at count 0 down to 0.005 at count 199. LevelsNames is indexed by
            // level, so it needs an entry for every level drawn here.
            if (count <= 199 && screen == screen_kind.Gameplay&&level < 31)
            {
                spriteBatch.DrawString(font, "Level " + level, new Vector2(480 * k_width, 270 * k_height), new Color(Color.RoyalBlue.R, Color.RoyalBlue.G, Color.RoyalBlue.B, (200 - count) * 0.005f), 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, LevelsNames[level], new Vector2(480 * k_width, 290 * k_height), new Color(Color.RosyBrown.R, Color.RosyBrown.G, Color.RosyBrown.B, (200 - count) * 0.005f), 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
            }
			//help
			if(level==1&&wave==0)
			{
            // The hints use half-scale text (0.5 * k_width) and appear only on level 1, wave 0.
            spriteBatch.DrawString(font, "Use WASD keys to move", new Vector2(400 * k_width, 320 * k_height), new Color(Color.RoyalBlue.R, Color.RoyalBlue.G, Color.RoyalBlue.B), 0, Vector2.Zero, 0.5f * k_width, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, "Mouse for fire", new Vector2(400 * k_width, 330 * k_height), new Color(Color.RoyalBlue.R, Color.RoyalBlue.G, Color.RoyalBlue.B), 0, Vector2.Zero, 0.5f * k_width, SpriteEffects.None, 1);
			}
			if(level==1&&wave==3)
			{
            // This hint appears on level 1, wave 3.
            spriteBatch.DrawString(font, "Collect prizes to receive powerups", new Vector2(400 * k_width, 320 * k_height), new Color(Color.RoyalBlue.R, Color.RoyalBlue.G, Color.RoyalBlue.B), 0, Vector2.Zero, 0.5f * k_width, SpriteEffects.None, 1);
			}
			//end

            spriteBatch.End();

            // With effects turned off, fxList is emptied every frame, so the ripple loop below has
            // nothing to draw.
            if (!fx_enable) fxList.Clear();

	      //reset screen
	      GraphicsDevice.SetRenderTarget(0, null);
	      // From here on, drawing targets the back buffer, and rTrg's texture is the finished
	      // gameplay image.
	      GraphicsDevice.Clear(Color.Black);

	      // The gameplay image is copied 1:1 (width by height on both sides). Its alpha argument
	      // start_count * 0.01 makes it fade in until start_count reaches 100.
	      spriteBatch.Begin();
	       	//draw gameplay prevoios render
	      	spriteBatch.Draw(rTrg.GetTexture(), 
	      	  new Rectangle(0, 0, width,height), 
	      	  new Rectangle(0, 0, width,height),
	      	  new Color(255, 255, 255, start_count*0.01f));
	      spriteBatch.End();

            //draw Ripple when destroy (any) object
            foreach (BumFX bum in fxList)
               if ((ship.position - bum.position).Length() <= 500)
               {
               // Ripple width follows sin(alphaFrame) scaled by the effect's size. Only explosions
               // within 500 units of the ship get this pass, and each one redraws the whole screen
               // again.
               bumEffect.Parameters["width"].SetValue((float)Math.Sin(bum.alphaFrame) * bum.size);
               // The magnitude falls off linearly: 4 at alphaFrame 0, 3 at 0.25, and 0 at 1.
               bumEffect.Parameters["mag"].SetValue(4.0f - (float)bum.alphaFrame * 4.0f);
               // The centre is divided by 800 and 600 to give texture coordinates from 0 to 1. For
               // example, an explosion at (400, 300) gives a centre of (0.5, 0.5).
               bumEffect.Parameters["xcenter"].SetValue(bum.position.X / 800f);
               bumEffect.Parameters["ycenter"].SetValue(bum.position.Y / 600f);
               bumEffect.Begin();
               // SaveStateMode.SaveState makes the sprite batch restore the device state it
               // changes when it ends, so the effect setup before it is not left altered.
               spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
               // Only the first pass of the current technique is applied.
               EffectPass pass = bumEffect.CurrentTechnique.Passes[0];
               pass.Begin();
               spriteBatch.Draw(rTrg.GetTexture(),
                       new Rectangle(0, 0, width, height),
                       new Rectangle(0, 0, width, height),
                       new Color(255, 255, 255, start_count * 0.01f));
               pass.End();
               spriteBatch.End();
               bumEffect.End();
               }

               //pause
            if (pause || ship.dead)
               {
               //draw new framebuffer for "unpack" screen
               pauseEffect.Begin();
               // The pause and death overlay redraws the gameplay image through pauseEffect, using
               // the same effect, batch and pass pattern as the ripple.
               spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
               EffectPass pass = pauseEffect.CurrentTechnique.Passes[0];
               pass.Begin();
               spriteBatch.Draw(rTrg.GetTexture(),
                       new Rectangle(0, 0, width, height),
                       new Rectangle(0, 0, width, height),
                       new Color(255, 255, 255, start_count * 0.01f));
               pass.End();
               spriteBatch.End();
               pauseEffect.End();

               //draw menu, ampty without bufer
               spriteBatch.Begin();
               // The pause title and the volume readouts appear only while the ship is alive; when
               // dead, only the game-over text and buttons appear.
               if (!ship.dead)
                  {
                  spriteBatch.DrawString(font, "Game Paused", new Vector2(20 * k_width, 120 * k_height), Color.LightSalmon, 0, Vector2.Zero, k_width, SpriteEffects.None, 1);
                  spriteBatch.DrawString(font, "Music Volume: ", new Vector2(20 * k_width, 405 * k_height), Color.Gray, 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
                  spriteBatch.DrawString(font, string.Format("{0}", MusicVolume), new Vector2(320 * k_width, 405 * k_height), Color.Salmon, 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
                  spriteBatch.DrawString(font, "Sound Volume: ", new Vector2(20 * k_width, 465 * k_height), Color.Gray, 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
                  spriteBatch.DrawString(font, string.Format("{0}", SoundVolume), new Vector2(320 * k_width, 465 * k_height), Color.Salmon, 0, Vector2.Zero, 1 * k_width, SpriteEffects.None, 1);
                  }
               // "Game Over" shows whenever lives has dropped below zero, in large text at 3.6
               // times the scale.
               if (ship.lives < 0)
                  spriteBatch.DrawString(font, "Game Over",
                     new Vector2(120 * k_width, 200 * k_height), Color.LightGreen,
                     0, Vector2.Zero, 3.6f * k_width, SpriteEffects.None, 1);

               // The text batch is closed before the buttons draw, because they receive both
               // batches.
               spriteBatch.End();

               //menu interface
               foreach (Button but in butList) but.Draw(gameTime, lineBatch, spriteBatch, font, new Vector2(k_width, k_height), true);

               //Draw Cursor
               lineBatch.Begin();
    		       // The pause cursor uses gold outlines of radius 8 and 7, with the same mouse
    		       // scaling as the gameplay cursor.
    		       lineBatch.DrawPolygon(VectorPolygon.CreateCircle(new Vector2(Mouse.GetState().X / k_width, Mouse.GetState().Y / k_height), 8, 6), Color.Gold, true);
			         lineBatch.DrawPolygon(VectorPolygon.CreateCircle(new Vector2(Mouse.GetState().X / k_width, Mouse.GetState().Y / k_height), 7, 6), Color.Gold, true);
               lineBatch.End();

               }


               // draw FX buffer
            if (bloom_enable)
               bloomComponent.Draw(gameTime);

	      }
        else
			{//EDITOR SCREEN DRAW -----------------------------------------------------------------------------

	      //reset screen for draw editor
	      GraphicsDevice.SetRenderTarget(0, null);
	      // The editor draws directly to the back buffer with no render target or shader.
	      GraphicsDevice.Clear(Color.Black);

	      lineBatch.Begin();

          // The reference grid has 1000 lines in each direction, 10 units apart, covering -5000 to
          // 4990 on both axes.
          for (int i = 0; i < 1000; ++i)//DEBUG
          {//DEBUG
              lineBatch.DrawLine(new Vector2(-5000, -5000 + i * 10), new Vector2(5000, -5000 + i * 10), Color.Gray);
              lineBatch.DrawLine(new Vector2(-5000 + i * 10, -5000), new Vector2(-5000 + i * 10, 5000), Color.Gray);
          }

			  // Presets are laid out 40 units apart starting at x = 20. x picks the palette row:
			  // once 20 + i * 40 passes 800 the slot moves to row 1 (800 left, 30 down), and past
			  // 1600 it moves to row 2. For example, i = 19 gives 780 on row 0, and i = 20 gives
			  // 820 and is drawn at x = 20 on row 1.
			  for(int i=0;i<presetsList.Count;++i)
				{
					int x=0;
					if(20+i*40>800)x=1;
					if(20+i*40>1600)x=2;

					// One preset can match several of the blocks below, for example a kind plus
					// the selection frame.
					Preset preset=presetsList[i];
					//draw wall preset
					if(preset.kind==Preset.obj_kind.Wall)
					{
            lineBatch.DrawLine(new Vector2(20 + i * 40 - 800 * x, 520+x*30), new Vector2(20 + i * 40 - 800 * x, 560+x*30), preset.color);
            lineBatch.DrawLine(new Vector2(19 + i * 40 - 800 * x, 520 + x * 30), new Vector2(19 + i * 40 - 800 * x, 560 + x * 30), preset.color);
            lineBatch.DrawLine(new Vector2(21 + i * 40 - 800 * x, 520 + x * 30), new Vector2(21 + i * 40 - 800 * x, 560 + x * 30), preset.color);
					}

					//draw enemy preset
					if(preset.kind==Preset.obj_kind.Enemy)
					{
						// Enemy polygons are translated to the slot's centre, at a base y of 540.
						Matrix mat = Matrix.CreateTranslation(20+i*40-800*x,540+x*30,0);
						preset.polygone.Transform(mat);
						lineBatch.DrawPolygon(preset.polygone, preset.color);
					}

					//draw selected
					if(preset.selected)
					{
						// The selection frame is a 40 by 50 box, ±20 around the slot centre, from
						// y 515 to 565, built from four lines.
						lineBatch.DrawLine(new Vector2(20+i*40-20-800*x, 515+x*30), new Vector2(20+i*40+20-800*x, 515+x*30), Color.White);
            lineBatch.DrawLine(new Vector2(20 + i * 40 + 20 - 800 * x, 515 + x * 30), new Vector2(20 + i * 40 + 20 - 800 * x, 565 + x * 30), Color.White);
            lineBatch.DrawLine(new Vector2(20 + i * 40 + 20 - 800 * x, 565 + x * 30), new Vector2(20 + i * 40 - 20 - 800 * x, 565 + x * 30), Color.White);
            lineBatch.DrawLine(new Vector2(20 + i * 40 - 20 - 800 * x, 565 + x * 30), new Vector2(20 + i * 40 - 20 - 800 * x, 515 + x * 30), Color.White);
					}

					//draw triger preset
					if(preset.kind==Preset.obj_kind.Triger)
					{
					   // Trigger presets of kind 0 draw red and kind 1 draw white; any other kind
					   // draws nothing.
					   if(preset.triger_kind==0)lineBatch.DrawPolygon(VectorPolygon.CreateCircle(new Vector2(20+i*40-800*x,540+x*30), 10, 4), Color.Red);
					   if(preset.triger_kind==1)lineBatch.DrawPolygon(VectorPolygon.CreateCircle(new Vector2(20+i*40-800*x,540+x*30), 10, 4), Color.White);
					}

					//draw waypoint preset
					if(preset.kind==Preset.obj_kind.Waypoint)
					{
                        // Waypoint presets are drawn as a yellow outline of radius 10 with five
                        // segments.
                        lineBatch.DrawPolygon(VectorPolygon.CreateCircle(new Vector2(20 + i * 40 - 800 * x, 540 + x * 30), 10, 5), Color.Yellow);
					}

					//draw prize preset
					if (preset.kind == Preset.obj_kind.Prize)
					{
						// Prize presets get a radius-16 outline in their own colour.
						lineBatch.DrawPolygon(VectorPolygon.CreateCircle(new Vector2(20+i*40-800*x, 540+x*30), 16, 5), preset.color);
					   if (preset.prize_kind == Prize.prize_kind.Energy50 || preset.prize_kind == Prize.prize_kind.Energy100)
					   {
						// Energy prizes get a second ring of radius 21, which sets them apart from
						// other prize kinds.
						lineBatch.DrawPolygon(VectorPolygon.CreateCircle(new Vector2(20+i*40-800*x, 540+x*30), 21, 5), preset.color);
					   }
					}

				}
			

			//draw walls
			foreach ( Wall wall in wallsList) if((wall.wave==wave)||(wall.triger_id==0)) wall.Draw(gameTime,lineBatch);
			//draw trigers
			foreach ( Triger triger in trigersList) if(triger.wave==wave) triger.Draw(gameTime,lineBatch);
			//draw waypoints
			foreach ( Waypoint way in wpList) way.Draw(gameTime,lineBatch);

			// draw prizes
			foreach ( Prize pri in prizesList) if(pri.wave==wave) pri.Draw(gameTime,lineBatch,editor);

			//draw enemies
			foreach (Enemy enemy in enemysList)
			{
				// Enemies outside the current wave are not drawn, but they are still checked for
				// trigger links below, where the wave test filters them out.
				if (enemy.wave == wave) enemy.Draw(gameTime, lineBatch);

				// A blue line joins an enemy to every trigger with the same id, if both are on the
				// current wave. The check runs for every enemy-trigger pair.
				foreach (Triger triger in trigersList)
				{
					if((triger.id==enemy.triger_id)&&(triger.wave==enemy.wave) && triger.wave==wave)
					lineBatch.DrawLine(enemy.position,triger.position,Color.Blue);
				}
			}
			
			//draw current editor wall
			if(editor_wall!=null)
		   {
            // editor_wall is null when no wall is being placed.
            editor_wall.Draw(gameTime, lineBatch);
		   }

			//draw cursor
         lineBatch.DrawLine(new Vector2(Mouse.GetState().X - 10, Mouse.GetState().Y), new Vector2(Mouse.GetState().X + 10, Mouse.GetState().Y), Color.Lime);
         // This is the vertical stroke of the crosshair, centred on the same point.
         lineBatch.DrawLine(new Vector2(Mouse.GetState().X, Mouse.GetState().Y - 10), new Vector2(Mouse.GetState().X, Mouse.GetState().Y + 10), Color.Lime);
			
			// Every editor line drawing happens inside this single lineBatch pair.
			lineBatch.End();

			//draw HUD	
         spriteBatch.Begin();

			// selected preset info
			foreach(Preset pre in presetsList) 
				{
					// Only the preset equal to current_preset prints a label, at (20, 620). Wall
					// and waypoint presets print their kind, while enemy, trigger and prize
					// presets print their more specific sub-kind.
					if(current_preset==pre)
						{
						if(pre.kind==Preset.obj_kind.Wall)spriteBatch.DrawString(font, string.Format("SelectedPreset: {0}",pre.kind), new Vector2(20,620), Color.Yellow);
						if(pre.kind==Preset.obj_kind.Enemy)spriteBatch.DrawString(font, string.Format("SelectedPreset: {0}",pre.enemy_kind), new Vector2(20,620), Color.Yellow);
						if(pre.kind==Preset.obj_kind.Triger)spriteBatch.DrawString(font, string.Format("SelectedPreset: Triger {0}",pre.triger_kind), new Vector2(20,620), Color.Yellow);
					   if (pre.kind == Preset.obj_kind.Waypoint) spriteBatch.DrawString(font, string.Format("SelectedPreset: {0}", pre.kind), new Vector2(20, 620), Color.Yellow);
					   if (pre.kind == Preset.obj_kind.Prize) spriteBatch.DrawString(font, string.Format("SelectedPreset: {0}", pre.prize_kind), new Vector2(20, 620), Color.Yellow);
					   }
				}

			//debug info
			      spriteBatch.DrawString(font, string.Format("Enemy Wave: {0}",wave), new Vector2(20,10), Color.White);
			      // This is the trigger id the editor currently holds.
			      spriteBatch.DrawString(font, string.Format("TrigerID: {0}",triger_id), new Vector2(320,10), Color.White);
            spriteBatch.DrawString(font, string.Format("S"), new Vector2(388, 288), Color.White);
            // Integer division snaps the mouse to the centre of its 10-unit grid cell. For
            // example, X = 123 gives 123 / 10 * 10 + 5 = 125.
            spriteBatch.DrawString(font, string.Format("{0} {1}", Mouse.GetState().X / 10 * 10 + 5, Mouse.GetState().Y / 10 * 10 + 5), new Vector2(20, 30), Color.YellowGreen);

			      foreach ( Triger triger in trigersList)
				   {
                  // Trigger ids are printed at each trigger's position, so they can be matched
                  // against the enemy labels below.
                  if(triger.wave==wave)spriteBatch.DrawString(font, string.Format("{0}",triger.id), triger.position, Color.YellowGreen);
				   }

			      foreach ( Enemy enemy in enemysList)
				   {
                  // Each enemy of the current wave shows its triger_id at its own position.
                  if (enemy.wave == wave) spriteBatch.DrawString(font, string.Format("{0}", enemy.triger_id), enemy.position, Color.YellowGreen);
				   }

               // This loop has no braces, so the if block below is its whole body. It uses the
               // same wave filter as the editor wall drawing.
               foreach ( Wall wall in wallsList) 
			      
               if ((wall.wave == wave) || (wall.triger_id==0))
                  {
                  // Both endpoints are labelled with their own coordinates.
                  spriteBatch.DrawString(font, string.Format("{0} {1}", wall.node1.X,wall.node1.Y), wall.node1, Color.White);
                  spriteBatch.DrawString(font, string.Format("{0} {1}", wall.node2.X,wall.node2.Y), wall.node2, Color.White);
                  	// At the midpoint, a wall with triger_id 0 shows its extent as (dx, dy); any
                  	// other wall shows its wave and trigger id. For example, nodes (100, 200) and
                  	// (160, 200) give "(60,0)" at (130, 200).
                  	if(wall.triger_id==0)
            		   	{spriteBatch.DrawString(font, string.Format("({0},{1})", (wall.node2.X-wall.node1.X),(wall.node2.Y-wall.node1.Y)),(wall.node1+wall.node2)/2,Color.YellowGreen);}
            		else
      		   		{spriteBatch.DrawString(font, string.Format("(W:{0},TR:{1})", wall.wave,wall.triger_id),(wall.node1+wall.node2)/2,Color.YellowGreen);}
            
                  }

               if(editor_wall!=null)
			   {//DEBUG
                  // The wall being placed shows its start point at node1 and its extent from node1
                  // at node2.
                  spriteBatch.DrawString(font, string.Format("{0} {1}", editor_wall.node1.X,editor_wall.node1.Y), editor_wall.node1, Color.Yellow);
                  spriteBatch.DrawString(font, string.Format("{0} {1}", editor_wall.node2.X-editor_wall.node1.X, editor_wall.node2.Y-editor_wall.node1.Y), editor_wall.node2, Color.Yellow);
			   }//DEBUG

			// Closes the editor HUD batch; nothing else is drawn in editor mode.
			spriteBatch.End();
			}//END EDITOR SCREEN DRAW -------------------------------------

      }
    }
}
