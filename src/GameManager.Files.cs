/*
 * Keeps level and settings files for the game manager, checks the current wave's trigers, and
 * scrolls the world around the ship. LoadLevel and SaveLevel share one binary layout of five
 * sections in fixed order: walls, enemies, trigers, waypoints and prizes, each led by its record
 * count stored as a float. LoadCfg reads settings.cfg in the order SaveCfg writes it, applies the
 * result to the graphics device, then rebuilds the resolution-dependent render targets, sprite
 * scale factors and effect flags. MoveWorld shifts every world object against the given speed, so
 * the ship keeps its screen spot while everything else moves.
 */
#region Using Statements
using System;
using System.Linq;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Epsilon
{
    /// <summary>
    /// This is the main game class, contains all the main game logic
    /// </summary>
    public partial class GameManager :Microsoft.Xna.Framework.DrawableGameComponent
    {
		/// <summary>
		/// Loads a level from file: walls, enemies, trigers, waypoints and prizes.
		/// </summary>
        public void LoadLevel(string path) {

            // Reset before the file is opened, so a missing file leaves no walls and a zero
            // max_wave.
            max_wave = 0;
        	wallsList.Clear();
		
			try {
				using BinaryReader b = new BinaryReader( File.Open(path, FileMode.Open) );
				// The count is a float compared against an int index, so a stored 3.0 gives
				// exactly three passes.
				float w_num = b.ReadSingle();	
				for(int i=0; i< w_num; i++) {
					// A record cut short is dropped. The next read of a section count then hits
					// the end and lands in the outer catch.
					try {
						byte r,g,bl;
						r  = b.ReadByte();
						g  = b.ReadByte();
						bl = b.ReadByte();

						wallsList.Add(new Wall(
	                   	new Vector2(b.ReadSingle(),b.ReadSingle()),
	                   	new Vector2(b.ReadSingle(),b.ReadSingle()),
	                   	new Color(r,g,bl), b.ReadByte(),b.ReadByte()
	                	));
					} catch(EndOfStreamException) {
					}
				}
				// This list, and each later one, is cleared only once the reader gets past the
				// previous section's count.
				enemysList.Clear();

				float e_num = b.ReadSingle();
				for(int i=0; i< e_num; i++) {
					try {						
						byte r,g,bl;
						r  = b.ReadByte();
						g  = b.ReadByte();
						bl = b.ReadByte();
						
						enemysList.Add(new Enemy(
	                   	new Vector2(b.ReadSingle(),b.ReadSingle()),
	                   	(Enemy.enemy_kind)	b.ReadByte(),
	                   	new Color(r,g,bl), b.ReadByte(), b.ReadByte()
	                	));
	                	
	                	// max_wave ends as the highest wave byte among the enemies that were read.
	                	if(enemysList[i].wave> max_wave)
	                		max_wave = enemysList[i].wave;
					} catch(EndOfStreamException) {
					}
				}

				trigersList.Clear();
				float t_num = b.ReadSingle();
				for(int i=0; i< t_num; i++) {
					try {
						// The three bytes go to the Triger constructor in file order. SaveLevel
						// writes them as id, kind, wave.
						trigersList.Add(new Triger(
						new Vector2(b.ReadSingle(),b.ReadSingle()),
						b.ReadByte(),b.ReadByte(),b.ReadByte()));
					} catch(EndOfStreamException) {
					}
				}

				wpList.Clear();
				float wp_num = b.ReadSingle();
				for(int i=0; i< wp_num; i++) {
					try {
						wpList.Add(new Waypoint(
						new Vector2(b.ReadSingle(),b.ReadSingle()),
						b.ReadByte()));
					} catch(EndOfStreamException) {
					}
				}

                prizesList.Clear();
                float p_num = b.ReadSingle();
                for (int i = 0; i < p_num; i++)
                {
                    try {
                        byte r, g, bl;
                        r = b.ReadByte();
                        g = b.ReadByte();
                        bl = b.ReadByte();



                        // Like walls and enemies, prize records start with three colour bytes
                        // before the position.
                        prizesList.Add(new Prize(
                        new Vector2(b.ReadSingle(), b.ReadSingle()),
                        (Prize.prize_kind)b.ReadByte(),
                        b.ReadByte(),
                        new Color(r, g, bl)
                        ));
                    } catch (EndOfStreamException) { }
                }

				b.Close();
			}
			catch( FileNotFoundException ) {
				//Output file not found
			}
			catch( EndOfStreamException ) {
				// A file cut short keeps the records read before its end.
			}
		}

		// saves the game config to file <settings.cfg>
		public void SaveCfg() {
			// The layout is width and height as floats, fullscreen as a bool, three bytes for
			// music volume, sound volume and finished levels, the tv_shader bool, then quality as
			// a byte. LoadCfg must read them in this same order.
			BinaryWriter b = new BinaryWriter( File.Open("settings.cfg", FileMode.Create) );
			b.Write((float)mGraphics.PreferredBackBufferWidth);
			b.Write((float)mGraphics.PreferredBackBufferHeight);
			b.Write(mGraphics.IsFullScreen);
			b.Write( (byte) MusicVolume);
			b.Write( (byte) SoundVolume);
			b.Write( (byte) finished_levels);
			b.Write( tv_shader);
			b.Write((byte) gfx_quality);
			
			b.Close();
		}

		//Loads the game config from file <settings.cfg>
		// and then re-initializes the rendertargets to match the current quality settings
		public void LoadCfg() {
			try {
							
				using BinaryReader b = new BinaryReader( File.Open("settings.cfg", FileMode.Open) );
				
				// The size was saved as a float and is truncated back to int here.
				mGraphics.PreferredBackBufferWidth = (int)b.ReadSingle();
				mGraphics.PreferredBackBufferHeight = (int)b.ReadSingle();
				
				mGraphics.IsFullScreen = b.ReadBoolean();
				MusicVolume = b.ReadByte();
				SoundVolume = b.ReadByte();
				finished_levels = b.ReadByte();
				tv_shader = b.ReadBoolean();
				gfx_quality = b.ReadByte();
				b.Close();
			}
			catch(Exception e) when (e is FileNotFoundException || e is EndOfStreamException) {
				// seas konfigo failo , naudojam default reikmes
				
				mGraphics.PreferredBackBufferWidth = 800;
				mGraphics.PreferredBackBufferHeight = 600;
				mGraphics.IsFullScreen = false;
				MusicVolume = 50;
				SoundVolume = 30;
				finished_levels = 1;
                tv_shader = false;
                gfx_quality = 1;

                // Writing the defaults means the next LoadCfg finds a complete file. A short file
                // is fully overwritten, including any values read before its end.
                SaveCfg();
			}
			
			// MediaPlayer takes a 0..1 volume, so the stored 0..100 value is scaled: 50 becomes
			// 0.5.
			MediaPlayer.Volume = MusicVolume * 0.01f;
			
			// This must run before PresentationParameters is read below, so the back buffer size
			// used for the new targets is the one just set.
			mGraphics.ApplyChanges();
			
			// dispose/recreate everyting that's resolution dependant
	        rTrg.Dispose();
	        colorBuffer.Dispose();
	        // The old targets were sized to the previous back buffer and are replaced with new
	        // ones at the current size and format.
	        PresentationParameters pp = GraphicsDevice.PresentationParameters;
            width = pp.BackBufferWidth;
            height = pp.BackBufferHeight;
            SurfaceFormat format = pp.BackBufferFormat;
	
	        rTrg = new RenderTarget2D(
                GraphicsDevice, width, height, 1, format);
            
	        colorBuffer = new ResolveTexture2D(
                GraphicsDevice, pp.BackBufferWidth, pp.BackBufferHeight, 1, pp.BackBufferFormat);
	        // EXTREMALY importnant: all sprites are loaded for resolution of 800*600
	        // we just get a ration thrue which we can scale the sprites down or up
	        k_width = width/800f;
	        // For example, at 1024x768 both factors are 1.28, and at 800x600 both are 1.
	        k_height = height/600f;

            

            // Quality 0 turns every effect off, 1 enables bloom only, and 2 adds fx. Motion blur
            // is off at every level here. Any other value leaves the flags as they were.
            if (gfx_quality == 0)
            {
                mb_enabled =false;
                fx_enable = false;
                bloom_enable = false;
            }
            if (gfx_quality == 1)
            {
                mb_enabled = false;
                fx_enable = false;
                bloom_enable = true;
            }
            if (gfx_quality == 2)
            {
                mb_enabled = false;
                fx_enable = true;
                bloom_enable = true;
            }

		}
		
		//saves a level to file
  		public void SaveLevel(string path) {
  			// Each section is written in the order LoadLevel reads it. Ids, waves and kinds are
  			// cast to byte, so they must stay within 0..255 to load back unchanged.
  			BinaryWriter b = new BinaryWriter( File.Open(path, FileMode.Create) );
			b.Write((float)wallsList.Count);
  			foreach(Wall w in wallsList) {
  				b.Write(w.color.R); b.Write(w.color.G); b.Write(w.color.B);

  				b.Write(w.node1.X); b.Write(w.node1.Y);
  				b.Write(w.node2.X); b.Write(w.node2.Y);
  				b.Write((byte)w.triger_id);
  				b.Write((byte)w.wave);

  			}

  			// For enemies the wave byte comes before the triger id.
  			b.Write((float)enemysList.Count);
  			foreach(Enemy e in enemysList) {
  				b.Write(e.color.R); b.Write(e.color.G); b.Write(e.color.B);

  				b.Write(e.position.X); b.Write(e.position.Y);

  				b.Write((byte)e.kind);
  				
  				b.Write((byte)e.wave);
  				b.Write((byte)e.triger_id);
  			}

            // Trigers and waypoints carry no colour bytes.
            b.Write((float)trigersList.Count);
            foreach (Triger t in trigersList)
            {
                b.Write(t.position.X); b.Write(t.position.Y);
                b.Write((byte)t.id);
  				b.Write((byte)t.kind);
  				b.Write((byte)t.wave);
            }
            

            b.Write((float)wpList.Count);
            foreach(Waypoint wp in wpList) {
            	b.Write(wp.position.X); b.Write(wp.position.Y);
            	b.Write((byte)wp.wave);
            }
            
            b.Write((float)prizesList.Count);
            foreach (Prize p in prizesList)
            {
                b.Write(p.color.R);
                b.Write(p.color.G);
                b.Write(p.color.B);

                b.Write(p.position.X); b.Write(p.position.Y);

                b.Write((byte)p.prizekind);				// prize kind
  				b.Write((byte)p.wave);			// prize wave
            }			
  	
  			b.Close();
  		}
  		
  		// fires the last triger of the current wave that the ship touches
  		public void UpdateTrigers(GameTime gameTime) {
  			
  			// -999 marks that nothing was hit. Only a non-negative id fires, and because the loop
  			// keeps overwriting, the last overlapping triger in the list wins.
  			int id = -999;
  			int kind = 0;
  			foreach(Triger t in trigersList) {
  				if(t.wave == wave) 
				if(Collision.CircleCircleIntersect( t.position, 50, ship.position, ship.radius)) {
					id = t.id;
					kind = t.kind;
				}
  			}

  			// This runs on every call for as long as the ship stays inside the triger circle.
  			if(id >= 0) GoTrigers(id, wave, kind);
  			
  		}
  		
  		public void UpdateWalls(GameTime gameTime) {
  			for(int i=0; i< wallsList.Count; i++) {
  				Wall w = wallsList[i];
  			}
  		}
  		
  		// moves everything on the screen, we have scrolling world!
  		public void MoveWorld(float x_speed, float y_speed) {

            // The starfield is put back at the screen centre each call and then aimed half a
            // velocity behind it. A ship velocity of (10,0) gives a target of (395,300).
            Vector2 vect = new Vector2(400, 300);
            starfield.SetCurrentPosition(new Vector2(400,300));

            vect = vect - 0.5f * ship.velocity;
            starfield.SetTargetPosition(vect);

            // Offsets take 0.45 of the speed, Y subtracted and X added. Past ±40 they snap to 0.
            // For example, 39.8 plus 1 × 0.45 gives 40.25, which resets to 0.
            offset_y = offset_y - y_speed * 0.45f;
            offset_x = offset_x + x_speed * 0.45f;

            if (offset_x > 40 || offset_x < -40) offset_x = 0;
            if (offset_y > 40 || offset_y < -40) offset_y = 0;

            // Every object list is moved by the same negative speed so their positions relative to
            // each other stay fixed. Any new kind of world object needs its own loop here, or it
            // will drift with the ship.
            foreach (BumFX b in fxList) {
                b.position.X = b.position.X - x_speed;
                b.position.Y = b.position.Y - y_speed;
            }
  			// Both end nodes are shifted so each wall keeps its length and angle.
  			for(int i=0; i< wallsList.Count; i++) {
  				wallsList[i].node1.X =  wallsList[i].node1.X - x_speed;
  				wallsList[i].node1.Y =  wallsList[i].node1.Y - y_speed;

  				wallsList[i].node2.X =  wallsList[i].node2.X - x_speed;
  				wallsList[i].node2.Y =  wallsList[i].node2.Y - y_speed;
  			}

  			foreach(Shot s in shotsList) {
  				s.position.X = s.position.X - x_speed;
  				s.position.Y = s.position.Y - y_speed;
  			}
            foreach (Mine m in minesList)
            {
                m.position.X = m.position.X - x_speed;
                m.position.Y = m.position.Y - y_speed;
            }

  			foreach (particle m in partList) {
  				m.position.X = m.position.X - x_speed;
  				m.position.Y = m.position.Y - y_speed;
  			}

  			foreach (Enemy m in enemysList) {
  				m.position.X = m.position.X - x_speed;
  				m.position.Y = m.position.Y - y_speed;
  			}

  			foreach (EnemyEmmiter m in emmitersList) {
  				m.position.X = m.position.X - x_speed;
  				m.position.Y = m.position.Y - y_speed;
  			}

  			foreach (Triger m in trigersList) {
  				m.position.X = m.position.X - x_speed;
  				m.position.Y = m.position.Y - y_speed;
  			}

  			foreach (Waypoint m in wpList) {
  				m.position.X = m.position.X - x_speed;
  				m.position.Y = m.position.Y - y_speed;
  			}

            foreach (Prize m in prizesList)
            {
                m.position.X = m.position.X - x_speed;
                m.position.Y = m.position.Y - y_speed;
            }

            foreach (ScoreFX m in scorefxList) {
                m.position.X = m.position.X - x_speed;
                m.position.Y = m.position.Y - y_speed;
            }

  		}

    }

}
