// Stand-in for XNA Framework 3.1 (see README): a device that draws nothing. Render targets,
// effects, render state and draw calls are taken as given; only the strings that SpriteBatch
// draws are kept, for the game loop to print.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Graphics
{
    public class GraphicsDevice
    {
        PresentationParameters presentationParameters = new PresentationParameters();
        RenderState renderState = new RenderState();
        internal List<string> texts = new List<string>();

        public PresentationParameters PresentationParameters { get { return presentationParameters; } }
        public RenderState RenderState { get { return renderState; } }
        public VertexDeclaration VertexDeclaration { get; set; }

        public Viewport Viewport
        {
            get
            {
                Viewport viewport = new Viewport();
                viewport.Width = presentationParameters.BackBufferWidth;
                viewport.Height = presentationParameters.BackBufferHeight;
                return viewport;
            }
        }

        /// <summary>
        /// Clear, SetRenderTarget, ResolveBackBuffer and DrawUserPrimitives do nothing here; in XNA
        /// they clear, switch, copy out and draw.
        /// </summary>
        public void Clear(Color color)
        {
        }

        public void SetRenderTarget(int renderTargetIndex, RenderTarget2D renderTarget)
        {
        }

        public void ResolveBackBuffer(ResolveTexture2D resolveTarget)
        {
        }

        public void DrawUserPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset, int primitiveCount)
        {
        }
    }

    public class PresentationParameters
    {
        public int BackBufferWidth = 800;
        public int BackBufferHeight = 600;
        public SurfaceFormat BackBufferFormat = SurfaceFormat.Color;
        public bool IsFullScreen;
    }

    public struct Viewport
    {
        public int Width;
        public int Height;
    }

    public enum SurfaceFormat { Color }

    public class DisplayMode
    {
        internal DisplayMode(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    public class GraphicsAdapter
    {
        static GraphicsAdapter defaultAdapter = new GraphicsAdapter();

        public static GraphicsAdapter DefaultAdapter { get { return defaultAdapter; } }

        public string Description { get { return "XNA 3.1 stand-in adapter (draws nothing)"; } }

        /// <summary>
        /// A fixed list of four modes here; XNA enumerates the modes the adapter reports.
        /// </summary>
        public IEnumerable<DisplayMode> SupportedDisplayModes
        {
            get
            {
                return new DisplayMode[] { new DisplayMode(640, 480), new DisplayMode(800, 600),
                    new DisplayMode(1024, 768), new DisplayMode(1280, 1024) };
            }
        }
    }

    public class Texture2D
    {
        public void Dispose()
        {
        }
    }

    public class ResolveTexture2D : Texture2D
    {
        public ResolveTexture2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format)
        {
        }
    }

    public class RenderTarget2D
    {
        Texture2D texture = new Texture2D();

        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format)
        {
        }

        /// <summary>
        /// Always the same blank texture here; XNA gives one holding what was drawn to the target.
        /// </summary>
        public Texture2D GetTexture()
        {
            return texture;
        }

        public void Dispose()
        {
        }
    }

    public class SpriteFont
    {
        internal SpriteFont()
        {
        }
    }

    public enum SpriteBlendMode { None, AlphaBlend, Additive }
    public enum SpriteSortMode { Deferred, Immediate }
    public enum SaveStateMode { None, SaveState }
    public enum SpriteEffects { None }

    public class SpriteBatch
    {
        GraphicsDevice graphicsDevice;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            this.graphicsDevice = graphicsDevice;
        }

        /// <summary>
        /// Begin and End keep no state here, so calls out of order pass silently; XNA throws
        /// InvalidOperationException.
        /// </summary>
        public void Begin()
        {
        }

        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode)
        {
        }

        public void End()
        {
        }

        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color)
        {
        }

        /// <summary>
        /// Keeps only the text, on the device's list, ignoring font, position and colour; XNA
        /// renders it and keeps nothing.
        /// </summary>
        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            graphicsDevice.texts.Add(text);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation,
            Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            graphicsDevice.texts.Add(text);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation,
            Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth)
        {
            graphicsDevice.texts.Add(text);
        }
    }

    public class Effect
    {
        EffectParameterCollection parameters = new EffectParameterCollection();
        EffectTechnique technique = new EffectTechnique();

        internal Effect()
        {
        }

        public EffectParameterCollection Parameters { get { return parameters; } }
        public EffectTechnique CurrentTechnique { get { return technique; } }

        public void Begin()
        {
        }

        public void End()
        {
        }

        public void Dispose()
        {
        }
    }

    public class EffectPool
    {
    }

    public class BasicEffect : Effect
    {
        public BasicEffect(GraphicsDevice device, EffectPool effectPool)
        {
        }

        public bool VertexColorEnabled { get; set; }
        public bool TextureEnabled { get; set; }
        public bool LightingEnabled { get; set; }
        public Matrix World { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
    }

    // A parameter keeps the last value set, whatever its type.
    public class EffectParameter
    {
        internal object value;

        public void SetValue(float value) { this.value = value; }
        public void SetValue(float[] value) { this.value = value; }
        public void SetValue(Vector2[] value) { this.value = value; }
        public void SetValue(Texture2D value) { this.value = value; }
    }

    public class EffectParameterCollection
    {
        Dictionary<string, EffectParameter> parameters = new Dictionary<string, EffectParameter>();

        /// <summary>
        /// An unknown name adds and returns a new parameter here; XNA returns null for a name the
        /// effect lacks.
        /// </summary>
        public EffectParameter this[string name]
        {
            get
            {
                EffectParameter parameter;
                if (!parameters.TryGetValue(name, out parameter))
                {
                    parameter = new EffectParameter();
                    parameters.Add(name, parameter);
                }
                return parameter;
            }
        }
    }

    public class EffectTechnique
    {
        EffectPassCollection passes = new EffectPassCollection();

        public EffectPassCollection Passes { get { return passes; } }
    }

    public class EffectPassCollection
    {
        EffectPass pass = new EffectPass();

        /// <summary>
        /// One shared pass whatever the effect; in XNA the count is the technique's own.
        /// </summary>
        public int Count { get { return 1; } }
        public EffectPass this[int index] { get { return pass; } }
    }

    public class EffectPass
    {
        public void Begin()
        {
        }

        public void End()
        {
        }
    }

    public class RenderState
    {
        public bool AlphaBlendEnable { get; set; }
        public Blend SourceBlend { get; set; }
        public Blend DestinationBlend { get; set; }
    }

    public enum Blend { One, SourceAlpha, InverseSourceAlpha }
    public enum PrimitiveType { LineList }

    public struct VertexElement
    {
    }

    public class VertexDeclaration
    {
        public VertexDeclaration(GraphicsDevice graphicsDevice, VertexElement[] elements)
        {
        }

        public void Dispose()
        {
        }
    }

    public struct VertexPositionColor
    {
        public Vector3 Position;
        public Color Color;

        public static readonly VertexElement[] VertexElements = new VertexElement[2];

        public VertexPositionColor(Vector3 position, Color color)
        {
            Position = position;
            Color = color;
        }
    }
}
