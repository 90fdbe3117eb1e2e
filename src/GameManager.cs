/*
 * GameManager is a drawable component that owns the whole game: every list of game objects, the
 * display and audio settings, the menu and editor state, and the current screen. Initialize
 * registers a hidden bloom component with the game. LoadContent then loads fonts, effects, sounds
 * and music, lists display resolutions, and builds render targets sized to the back buffer. It
 * also fills the level-name table, builds the editor's preset palette when editing, and picks the
 * starting screen and level. Update calls the per-screen update for the current screen value and
 * moves the starfield on every frame, so it depends on LoadContent having created that starfield
 * first.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Epsilon;

namespace Epsilon
{
	/// <summary>
	/// This is a game component that implements IUpdateable.
	/// </summary>
	public partial class GameManager : Microsoft.Xna.Framework.DrawableGameComponent
	{
		/// <summary>
		/// Takes the GraphicsDeviceManager from the game's service container; if the game never
		/// registered one, the cast yields null and mGraphics stays null.
		/// </summary>
		public GameManager(Game game)
			: base(game)
		{
			mGraphics = (GraphicsDeviceManager)Game.Services.GetService(
					 typeof(GraphicsDeviceManager));
		}
		public GraphicsDeviceManager mGraphics;

		SpriteBatch spriteBatch;
		SpriteFont font;

		LineBatch lineBatch;

		BloomComponent bloomComponent;

		/// <summary>
		/// One list per kind of live game object; they start empty here and are filled by level
		/// loading and play.
		/// </summary>
		List<Shot> shotsList = new List<Shot>();
		List<Laser> lasersList = new List<Laser>();
		List<Wall> wallsList = new List<Wall>();
		List<Enemy> enemysList = new List<Enemy>();
		List<EnemyEmmiter> emmitersList = new List<EnemyEmmiter>();
		List<particle> partList = new List<particle>();
		List<Prize> prizesList = new List<Prize>();
		List<ScoreFX> scorefxList = new List<ScoreFX>();
		List<Mine> minesList = new List<Mine>();
		List<BumFX> fxList = new List<BumFX>();

		List<Button> butList = new List<Button>();
		
		Ship ship;
		Starfield starfield;

		/// <summary>
		/// Public so the host can set it before LoadContent runs, where it chooses the editor
		/// presets, the gameplay start screen and level 31, and stops the menu music.
		/// </summary>
		public bool editor = false;

		bool bloom_enable = true;
		bool pause = false;
		bool tv_shader = false;

		/// <summary>
		/// Both start true but LoadContent sets them to false, so the initializer values never
		/// reach gameplay.
		/// </summary>
		bool fx_enable = true;
		bool mb_enabled = true;
		bool esc_pr = false;
		bool LBPressed = false;
		bool completed = false;

		/// <summary>
		/// Star count passed to the Starfield built at the end of LoadContent.
		/// </summary>
		const int starCount = 2048;

		/// <summary>
		/// Margin added on every side of the 800x600 field for the starfield bounds: 512 gives a
		/// rectangle at (-512, -512) sized 1824 by 1624.
		/// </summary>
		const int starfieldBuffer = 512;

		Texture2D starTexture;
		Effect bumEffect;
		Effect pauseEffect;
		Effect scanEffect;

		/// <summary>
		/// Both targets take the back buffer's width, height and format in LoadContent.
		/// </summary>
		RenderTarget2D rTrg;
		ResolveTexture2D colorBuffer;

		/// <summary>
		/// Ratio of the real back buffer to the 800x600 coordinate space; a 1024x768 buffer gives
		/// 1.28 for both.
		/// </summary>
		float k_width;
		float k_height;
		int width;
		int height;

		int gfx_quality = 1;

		/// <summary>
		/// Editing state; the preset list is only filled when editor is true.
		/// </summary>
		Wall editor_wall = null;
		float offset_x = 0;
		float offset_y = 0;
		List<Preset> presetsList = new List<Preset>();
		Preset current_preset = null;
		List<Triger> trigersList = new List<Triger>();
		List<Waypoint> wpList = new List<Waypoint>();

		int level = 0;
		int finished_levels = 0;
		int wave = 0;
		int max_wave = 0;
		int triger_id = 0;
		int key_delay = 0;
		int score = 0;
		int disp_score = 0;

		int menu_count = 0;
		int comp_count = 0;
		int start_count = 0;
		int count = 0;
		int count_tv = 0;

		Song menu_music;
		Song music1;
		Song music2;
		Song music3;

		/// <summary>
		/// Name of the song now playing; LoadContent sets it to "menu" when it starts the menu
		/// music.
		/// </summary>
		string playing_track = "";

		SoundEffect s_shot;
		SoundEffect s_explo;
		SoundEffect s_shield;
		SoundEffect s_prize;

		/// <summary>
		/// Indexed by level number, so entry 0 is a placeholder and the table runs from 0 to 31.
		/// </summary>
		List<string> LevelsNames = new List<string>();

		/// <summary>
		/// Percentages; multiplied by 0.01 before they go to MediaPlayer.Volume, which takes 0 to
		/// 1.
		/// </summary>
		int MusicVolume;
		int SoundVolume;

		screen_kind screen;

		/// <summary>
		/// Distinct display resolutions collected in LoadContent, in adapter order.
		/// </summary>
		List<Vector2> resolutions = new List<Vector2>();

		/// <summary>
		/// Allows the game component to perform any initialization it needs to before starting
		/// to run.  This is where it can query for any required services and load content.
		/// </summary>
		public override void Initialize()
		{
			// Added to Game.Components so the framework owns and updates it; with Visible false
			// the framework does not draw it on its own.
			bloomComponent = new BloomComponent(Game);
			Game.Components.Add(bloomComponent);
			bloomComponent.Visible = false;
			// For a DrawableGameComponent the base Initialize also triggers LoadContent, so all
			// content and the starfield exist once this returns.
			base.Initialize();
		}


		/// <summary>
		/// Allows the game component to update itself.
		/// </summary>
		/// <param name="gameTime">Provides a snapshot of timing values.</param>
		public override void Update(GameTime gameTime)
		{
			// Separate ifs, not else-if: when one screen's update switches the screen to one
			// checked further down, that screen's update also runs in the same frame.
			if (screen == screen_kind.Gameplay) UpdateGameplay(gameTime);
			if (screen == screen_kind.Menu) UpdateMenu(gameTime);
			if (screen == screen_kind.SelectLevel) UpdateSelectLevel(gameTime);
			if (screen == screen_kind.Options) UpdateOptions(gameTime);
			// Runs on every screen, menus included, and receives elapsed time in seconds.
			starfield.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
			base.Update(gameTime);
		}


		/// <summary>
		/// LoadContent will be called once per game and is the place to load
		/// all of your content.
		/// </summary>
		protected override void LoadContent()
		{
			spriteBatch = new SpriteBatch(Game.GraphicsDevice);
			lineBatch = new LineBatch(GraphicsDevice);
			// Maps the 800x600 coordinate space to the screen with y growing downward, whatever
			// the real resolution is.
			lineBatch.SetProjection(Matrix.CreateOrthographicOffCenter(0, 800, 600, 0, 0, 1));
			font = Game.Content.Load<SpriteFont>("gfx\\bmp_font");
			bumEffect = Game.Content.Load<Effect>("fx/cabum");
			pauseEffect = Game.Content.Load<Effect>("fx/Pause");
			scanEffect = Game.Content.Load<Effect>("fx/ScanLines");
			starTexture = Game.Content.Load<Texture2D>("gfx/blank");

			resolutions.Clear();
			// ci counts display modes so the first one is always added; each later mode is added
			// only when its size differs from the last one added.
			int ci = 0;
			int width1 = 0; int height1 = 0;
			foreach (DisplayMode dm in GraphicsAdapter.DefaultAdapter.SupportedDisplayModes)
			{
				ci++;
				if (ci == 1)
				{
					resolutions.Add(new Vector2(dm.Width, dm.Height));
					width1 = dm.Width; height1 = dm.Height;
				}
				else
				{
					// Only adjacent repeats are removed: the modes 800x600@60, 800x600@75 and
					// 1024x768 give two entries, but a size that comes back after a different one
					// is added again.
					if (dm.Width != width1 || dm.Height != height1)
					{
						resolutions.Add(new Vector2(dm.Width, dm.Height));
						width1 = dm.Width; height1 = dm.Height;
					}
				}
			}

			// The render target and resolve texture match the back buffer exactly, so a full frame
			// can be copied or rendered into them.
			PresentationParameters pp = this.GraphicsDevice.PresentationParameters;
			width = pp.BackBufferWidth;
			height = pp.BackBufferHeight;
			SurfaceFormat format = pp.BackBufferFormat;
			rTrg = new RenderTarget2D(this.GraphicsDevice, width, height, 1, format);
			colorBuffer = new ResolveTexture2D(GraphicsDevice, pp.BackBufferWidth, pp.BackBufferHeight, 1, pp.BackBufferFormat);
			// Clearing and then resolving makes colorBuffer start out holding a transparent black
			// frame instead of undefined contents.
			GraphicsDevice.Clear(Color.TransparentBlack);
			GraphicsDevice.ResolveBackBuffer(colorBuffer);

			k_width = width / 800f;
			k_height = height / 600f;
			
			// Entries 0 through 31 are added in order; index 31 holds the empty name, and that is
			// the level the editor opens below.
			LevelsNames.Add("Null");
			LevelsNames.Add("Let's Go");
			LevelsNames.Add("High Magnitude");
			LevelsNames.Add("Sigmentary Illusions");
			LevelsNames.Add("Digital Prison");
			LevelsNames.Add("Infernoplex");
			LevelsNames.Add("Sniper Level");
			LevelsNames.Add("Rock'N'Roll");
			LevelsNames.Add("Uploaded Memory");
			LevelsNames.Add("Frozen Dreams");
			LevelsNames.Add("MegaBoss");
			LevelsNames.Add("Helter Skelter");
			LevelsNames.Add("SuperNova");
			LevelsNames.Add("CircleMania");
			LevelsNames.Add("Powerflow");
			LevelsNames.Add("In Da Arena");
			LevelsNames.Add("After The War");
			LevelsNames.Add("Null Level");
			LevelsNames.Add("Sigma 7");
			LevelsNames.Add("Big'N'Big");
			LevelsNames.Add("Let's Rock !");
			LevelsNames.Add("Shadows ");
			LevelsNames.Add("Hard'N'Soft");
			LevelsNames.Add("Binary Love");
			LevelsNames.Add("Red Virus");
			LevelsNames.Add("Pixel-Trixel");
			LevelsNames.Add("CheboRobo");
			LevelsNames.Add("Valley Of Sun");
			LevelsNames.Add("Infinity");
			LevelsNames.Add("Invaders");
			LevelsNames.Add("Final Boss");
			LevelsNames.Add("");
			
			// Starts the ship at the center of the 800x600 space.
			ship = new Ship(new Vector2(400, 300), 0);
			ship.ApplyLevel(1, 1);

			s_shot = Game.Content.Load<SoundEffect>("sfx\\shot");
			s_explo = Game.Content.Load<SoundEffect>("sfx\\explo");
			s_shield = Game.Content.Load<SoundEffect>("sfx\\shield");
			s_prize = Game.Content.Load<SoundEffect>("sfx\\prize");

			menu_music = Game.Content.Load<Song>("sfx\\menu");
			music1 = Game.Content.Load<Song>("sfx\\01");
			music2 = Game.Content.Load<Song>("sfx\\02");
			music3 = Game.Content.Load<Song>("sfx\\03");

			// Default volumes; music starts at 0, so the menu song plays silently until the volume
			// is changed.
			MusicVolume = 0;
			SoundVolume = 30;

			// The menu song loops, and playing_track records it so later code can tell which song
			// is active.
			MediaPlayer.Play(menu_music);
			MediaPlayer.Volume = MusicVolume * 0.01f;
			MediaPlayer.IsRepeating = true;
			playing_track = "menu";

			fx_enable = false;
			mb_enabled = false;

			// In editor mode the line projection switches from 800x600 to the actual viewport size
			// in pixels, so editor lines are drawn in screen pixels.
			if (editor)
			{
				MediaPlayer.Stop();

				lineBatch.SetProjection(Matrix.CreateOrthographicOffCenter(0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height, 0, 0, 1));

				// A preset's index in this list is its place in the palette, so changing the order
				// changes what each index selects. Eight wall colors come first, and only the
				// first of them has its flag set to true.
				presetsList.Add(new Preset(Color.BlueViolet, true, Preset.obj_kind.Wall, null, Enemy.enemy_kind.Null, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.Yellow, false, Preset.obj_kind.Wall, null, Enemy.enemy_kind.Null, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.Green, false, Preset.obj_kind.Wall, null, Enemy.enemy_kind.Null, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.White, false, Preset.obj_kind.Wall, null, Enemy.enemy_kind.Null, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.GreenYellow, false, Preset.obj_kind.Wall, null, Enemy.enemy_kind.Null, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.LightBlue, false, Preset.obj_kind.Wall, null, Enemy.enemy_kind.Null, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.RoyalBlue, false, Preset.obj_kind.Wall, null, Enemy.enemy_kind.Null, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.Plum, false, Preset.obj_kind.Wall, null, Enemy.enemy_kind.Null, 0, Prize.prize_kind.Null));

				// Enemy presets pair a color and a polygon made by VectorPolygon with an enemy
				// kind. Rect and Tri take a size; CreateCircle takes a center, a radius and a
				// count, for example 14 and 6 for the Sixer kinds.
				presetsList.Add(new Preset(Color.Firebrick, false, Preset.obj_kind.Enemy, VectorPolygon.CreateRect(16), Enemy.enemy_kind.Square, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.Pink, false, Preset.obj_kind.Enemy, VectorPolygon.CreateRect(16), Enemy.enemy_kind.Square, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.Yellow, false, Preset.obj_kind.Enemy, VectorPolygon.CreateRect(16), Enemy.enemy_kind.DoubleSquare, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.YellowGreen, false, Preset.obj_kind.Enemy, VectorPolygon.CreateRect(16), Enemy.enemy_kind.DoubleSquare, 0, Prize.prize_kind.Null));

				presetsList.Add(new Preset(Color.Gold, false, Preset.obj_kind.Enemy, VectorPolygon.CreateTri(14), Enemy.enemy_kind.Tri, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.PeachPuff, false, Preset.obj_kind.Enemy, VectorPolygon.CreateTri(14), Enemy.enemy_kind.Tri, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.YellowGreen, false, Preset.obj_kind.Enemy, VectorPolygon.CreateTri(14), Enemy.enemy_kind.DoubleTri, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.RoyalBlue, false, Preset.obj_kind.Enemy, VectorPolygon.CreateTri(14), Enemy.enemy_kind.DoubleTri, 0, Prize.prize_kind.Null));

				presetsList.Add(new Preset(Color.Cyan, false, Preset.obj_kind.Enemy, VectorPolygon.CreateCircle(Vector2.Zero, 14, 14), Enemy.enemy_kind.Circle, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.SteelBlue, false, Preset.obj_kind.Enemy, VectorPolygon.CreateCircle(Vector2.Zero, 14, 14), Enemy.enemy_kind.Circle, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.LightBlue, false, Preset.obj_kind.Enemy, VectorPolygon.CreateCircle(Vector2.Zero, 14, 14), Enemy.enemy_kind.DoubleCircle, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.Tan, false, Preset.obj_kind.Enemy, VectorPolygon.CreateCircle(Vector2.Zero, 14, 14), Enemy.enemy_kind.DoubleCircle, 0, Prize.prize_kind.Null));

				presetsList.Add(new Preset(Color.DodgerBlue, false, Preset.obj_kind.Enemy, VectorPolygon.CreateCircle(Vector2.Zero, 14, 6), Enemy.enemy_kind.Sixer, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.SpringGreen, false, Preset.obj_kind.Enemy, VectorPolygon.CreateCircle(Vector2.Zero, 14, 6), Enemy.enemy_kind.Sixer, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.Goldenrod, false, Preset.obj_kind.Enemy, VectorPolygon.CreateCircle(Vector2.Zero, 14, 6), Enemy.enemy_kind.DoubleSixer, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.MistyRose, false, Preset.obj_kind.Enemy, VectorPolygon.CreateCircle(Vector2.Zero, 14, 6), Enemy.enemy_kind.DoubleSixer, 0, Prize.prize_kind.Null));

				presetsList.Add(new Preset(Color.Cyan, false, Preset.obj_kind.Enemy, VectorPolygon.CreateCircle(Vector2.Zero, 20, 6), Enemy.enemy_kind.BigDoubleSquare, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.Turquoise, false, Preset.obj_kind.Enemy, VectorPolygon.CreateTri(20), Enemy.enemy_kind.BigDoubleTri, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.YellowGreen, false, Preset.obj_kind.Enemy, VectorPolygon.CreateCircle(Vector2.Zero, 20, 20), Enemy.enemy_kind.BigDoubleCircle, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.BlueViolet, false, Preset.obj_kind.Enemy, VectorPolygon.CreateCircle(Vector2.Zero, 20, 6), Enemy.enemy_kind.BigDoubleSixer, 0, Prize.prize_kind.Null));

				presetsList.Add(new Preset(Color.Lime, false, Preset.obj_kind.Enemy, VectorPolygon.CreateCircle(Vector2.Zero, 24, 6), Enemy.enemy_kind.Boss1, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.Gold, false, Preset.obj_kind.Enemy, VectorPolygon.CreateCircle(Vector2.Zero, 24, 6), Enemy.enemy_kind.Boss2, 0, Prize.prize_kind.Null));

				presetsList.Add(new Preset(Color.Bisque, false, Preset.obj_kind.Enemy, VectorPolygon.CreateRect(16), Enemy.enemy_kind.Lazer, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.Bisque, false, Preset.obj_kind.Enemy, VectorPolygon.CreateRect(16), Enemy.enemy_kind.Lazer2, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.LightBlue, false, Preset.obj_kind.Enemy, VectorPolygon.CreateRect(16), Enemy.enemy_kind.Lazer3, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.LightBlue, false, Preset.obj_kind.Enemy, VectorPolygon.CreateRect(16), Enemy.enemy_kind.Lazer4, 0, Prize.prize_kind.Null));

				// The two trigger presets differ only in their numeric argument, 0 and 1; the
				// waypoint preset follows them.
				presetsList.Add(new Preset(Color.Red, false, Preset.obj_kind.Triger, null, Enemy.enemy_kind.Null, 0, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.Blue, false, Preset.obj_kind.Triger, null, Enemy.enemy_kind.Null, 1, Prize.prize_kind.Null));
				presetsList.Add(new Preset(Color.Blue, false, Preset.obj_kind.Waypoint, null, Enemy.enemy_kind.Null, 0, Prize.prize_kind.Null));

				// Each prize preset gives a color and a Prize.prize_kind, with no polygon and no
				// enemy kind.
				presetsList.Add(new Preset(Color.Gold, false, Preset.obj_kind.Prize, null, Enemy.enemy_kind.Null, 0, Prize.prize_kind.DoubleFire));
				presetsList.Add(new Preset(Color.Yellow, false, Preset.obj_kind.Prize, null, Enemy.enemy_kind.Null, 0, Prize.prize_kind.TripleFire));
				presetsList.Add(new Preset(Color.Gold, false, Preset.obj_kind.Prize, null, Enemy.enemy_kind.Null, 0, Prize.prize_kind.DoubleSpeedFire));
				presetsList.Add(new Preset(Color.Yellow, false, Preset.obj_kind.Prize, null, Enemy.enemy_kind.Null, 0, Prize.prize_kind.TripleSpeedFire));
				presetsList.Add(new Preset(Color.RoyalBlue, false, Preset.obj_kind.Prize, null, Enemy.enemy_kind.Null, 0, Prize.prize_kind.Laser));
				presetsList.Add(new Preset(Color.YellowGreen, false, Preset.obj_kind.Prize, null, Enemy.enemy_kind.Null, 0, Prize.prize_kind.SpeedLaser));
				presetsList.Add(new Preset(Color.Plum, false, Preset.obj_kind.Prize, null, Enemy.enemy_kind.Null, 0, Prize.prize_kind.MegaLaser));
				presetsList.Add(new Preset(Color.Gold, false, Preset.obj_kind.Prize, null, Enemy.enemy_kind.Null, 0, Prize.prize_kind.Energy50));
				presetsList.Add(new Preset(Color.PeachPuff, false, Preset.obj_kind.Prize, null, Enemy.enemy_kind.Null, 0, Prize.prize_kind.Energy100));
				presetsList.Add(new Preset(Color.Gold, false, Preset.obj_kind.Prize, null, Enemy.enemy_kind.Null, 0, Prize.prize_kind.Shield50));
				presetsList.Add(new Preset(Color.PeachPuff, false, Preset.obj_kind.Prize, null, Enemy.enemy_kind.Null, 0, Prize.prize_kind.Shield100));
				presetsList.Add(new Preset(Color.Lime, false, Preset.obj_kind.Prize, null, Enemy.enemy_kind.Null, 0, Prize.prize_kind.MegaShot));
				presetsList.Add(new Preset(Color.RoyalBlue, false, Preset.obj_kind.Prize, null, Enemy.enemy_kind.Null, 0, Prize.prize_kind.MegaShot2));
				presetsList.Add(new Preset(Color.Cornsilk, false, Preset.obj_kind.Prize, null, Enemy.enemy_kind.Null, 0, Prize.prize_kind.MegaFire));
				presetsList.Add(new Preset(Color.Firebrick, false, Preset.obj_kind.Prize, null, Enemy.enemy_kind.Null, 0, Prize.prize_kind.MegaFire2));

				// The list was filled just above, so index 0, the first wall preset, always exists
				// here.
				current_preset = presetsList[0];

			}

			// Wave and trigger counters are reset before a level is loaded.
			wave = 0;
			max_wave = 0;
			triger_id = 0;

			// Level 31 is the default for the editor, which starts on the gameplay screen; outside
			// the editor the screen becomes Menu, the level is reset to 0 and the menu is built.
			level = 31;
			screen = screen_kind.Gameplay;
			if (!editor) screen = screen_kind.Menu;

			if (screen == screen_kind.Menu)
			{
				level = 0;
				CreateMenu();
			}

			// Builds the file path from the level number, so level 0 reads "levels/0.blv" and the
			// editor reads "levels/31.blv".
			LoadLevel("levels/"+level.ToString()+".blv");

			// Outside the editor the score is cleared, then InitLevel and ApplyTrigers for wave 0
			// run, after the level file has been loaded.
			if (!editor)
			{
				score = 0;
				InitLevel();
				ApplyTrigers(wave);
			}

			// Built after the level and ship are set up so it can be aimed at the ship's position
			// right away.
			starfield = new Starfield(starCount, new Rectangle(-starfieldBuffer,
					 -starfieldBuffer, 800 + (starfieldBuffer * 2), 600 + (starfieldBuffer * 2)));
			starfield.SetTargetPosition(ship.position);

			// LoadCfg runs last, after all the defaults above are set, so any values it assigns
			// take precedence over them.
			if (!editor) LoadCfg();

		}
	}
}
