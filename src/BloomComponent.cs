using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Epsilon
{
    /// <summary>
    /// Glow over the finished frame: the bright parts are extracted, blurred across and then down
    /// at half size, and drawn back over the scene. GameManager hides it and calls Draw itself
    /// when bloom is on.
    /// </summary>
    public class BloomComponent : DrawableGameComponent
    {
        // Taps of the blur shader: the centre and seven pairs either side of it.
        const int sample_count = 15;

        SpriteBatch spriteBatch;

        Effect bloomExtractEffect;
        Effect gaussianBlurEffect;
        Effect bloomCombineEffect;

        ResolveTexture2D resolveTarget;
        RenderTarget2D renderTarget1;
        RenderTarget2D renderTarget2;
        int width;
        int height;

        BloomSettings settings = BloomSettings.PresetSettings[0];

        public BloomComponent(Game game)
            : base(game)
        {
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            bloomExtractEffect = Game.Content.Load<Effect>("fx/BloomExtract");
            gaussianBlurEffect = Game.Content.Load<Effect>("fx/GaussianBlur");
            bloomCombineEffect = Game.Content.Load<Effect>("fx/BloomCombine");

            CreateTargets();
        }

        // The scene is copied at full size; the bloom itself is worked at half size, which costs
        // less and blurs further for the same taps.
        void CreateTargets()
        {
            PresentationParameters pp = GraphicsDevice.PresentationParameters;
            width = pp.BackBufferWidth / 2;
            height = pp.BackBufferHeight / 2;

            resolveTarget = new ResolveTexture2D(GraphicsDevice, pp.BackBufferWidth, pp.BackBufferHeight, 1, pp.BackBufferFormat);
            renderTarget1 = new RenderTarget2D(GraphicsDevice, width, height, 1, pp.BackBufferFormat);
            renderTarget2 = new RenderTarget2D(GraphicsDevice, width, height, 1, pp.BackBufferFormat);
        }

        /// <summary>
        /// Remakes the targets at the back buffer's size, after ApplyChanges has changed it.
        /// </summary>
        public void ReInit()
        {
            resolveTarget.Dispose();
            renderTarget1.Dispose();
            renderTarget2.Dispose();
            CreateTargets();
        }

        public override void Draw(GameTime gameTime)
        {
            PresentationParameters pp = GraphicsDevice.PresentationParameters;
            GraphicsDevice.ResolveBackBuffer(resolveTarget);

            // Keep only what is brighter than the threshold.
            bloomExtractEffect.Parameters["BloomThreshold"].SetValue(settings.BloomThreshold);
            DrawQuad(resolveTarget, renderTarget1, bloomExtractEffect);

            // Blur across into the second target, then down back into the first.
            SetBlurParameters(1.0f / width, 0);
            DrawQuad(renderTarget1.GetTexture(), renderTarget2, gaussianBlurEffect);
            SetBlurParameters(0, 1.0f / height);
            DrawQuad(renderTarget2.GetTexture(), renderTarget1, gaussianBlurEffect);

            // Lay the blurred glow over the scene that was resolved at the start.
            GraphicsDevice.SetRenderTarget(0, null);
            bloomCombineEffect.Parameters["BloomIntensity"].SetValue(settings.BloomIntensity);
            bloomCombineEffect.Parameters["BaseIntensity"].SetValue(settings.BaseIntensity);
            bloomCombineEffect.Parameters["BloomSaturation"].SetValue(settings.BloomSaturation);
            bloomCombineEffect.Parameters["BaseSaturation"].SetValue(settings.BaseSaturation);
            bloomCombineEffect.Parameters["BaseTexture"].SetValue(resolveTarget);
            DrawQuad(renderTarget1.GetTexture(), pp.BackBufferWidth, pp.BackBufferHeight, bloomCombineEffect);
        }

        void DrawQuad(Texture2D texture, RenderTarget2D renderTarget, Effect effect)
        {
            GraphicsDevice.SetRenderTarget(0, renderTarget);
            DrawQuad(texture, width, height, effect);
            GraphicsDevice.SetRenderTarget(0, null);
        }

        void DrawQuad(Texture2D texture, int quad_width, int quad_height, Effect effect)
        {
            spriteBatch.Begin(SpriteBlendMode.None, SpriteSortMode.Immediate, SaveStateMode.None);
            effect.Begin();
            effect.CurrentTechnique.Passes[0].Begin();
            spriteBatch.Draw(texture, new Rectangle(0, 0, quad_width, quad_height), Color.White);
            spriteBatch.End();
            effect.CurrentTechnique.Passes[0].End();
            effect.End();
        }

        /// <summary>
        /// Gives the blur shader its tap offsets along (dx, dy), one texel step each, and Gaussian
        /// weights from BlurAmount that sum to one. Each pair of taps sits between two texels, so
        /// the texture filter averages both and seven pairs reach fifteen texels out.
        /// </summary>
        void SetBlurParameters(float dx, float dy)
        {
            float[] weights = new float[sample_count];
            Vector2[] offsets = new Vector2[sample_count];

            weights[0] = Gaussian(0);
            offsets[0] = Vector2.Zero;
            float total = weights[0];

            for (int i = 0; i < sample_count / 2; i++)
            {
                float weight = Gaussian(i + 1);
                weights[i * 2 + 1] = weight;
                weights[i * 2 + 2] = weight;
                total += weight * 2;

                Vector2 offset = new Vector2(dx, dy) * (i * 2 + 1.5f);
                offsets[i * 2 + 1] = offset;
                offsets[i * 2 + 2] = -offset;
            }

            for (int i = 0; i < sample_count; i++)
                weights[i] /= total;

            gaussianBlurEffect.Parameters["SampleWeights"].SetValue(weights);
            gaussianBlurEffect.Parameters["SampleOffsets"].SetValue(offsets);
        }

        float Gaussian(float n)
        {
            float theta = settings.BlurAmount;
            return (float)(Math.Exp(-(n * n) / (2 * theta * theta)) / Math.Sqrt(2 * Math.PI * theta));
        }
    }
}
