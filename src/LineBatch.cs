using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Epsilon
{
    /// <summary>
    /// Collects 2D line segments into one vertex array and sends them as a line list. Callers must
    /// pair Begin with End, and set the projection before the first End.
    /// </summary>
    class LineBatch
    {
        // Maximum number of vertices per batch.
        private const int maxVertexCount = 512;

        // The graphics device to batch lines for.
        private GraphicsDevice graphicsDevice = null;

        // The effect used to render the lines.
        private BasicEffect effect = null;

        // The vertex declaration used to render the lines.
        private VertexDeclaration vertexDeclaration = null;

        // Structure that holds the vertices used to render.
        private VertexPositionColor[] vertices = null;

        // Currently batched vertex.
        private int currentIndex = 0;

        // Currently batched amount of lines.
        private int lineCount = 0;

        // The constructor
        public LineBatch(GraphicsDevice graphicsDevice)
        {
            if (graphicsDevice == null)
            {
                throw new ArgumentNullException("graphicsDevice");
            }

            this.graphicsDevice = graphicsDevice;

            // Initialize effect.
            effect = new BasicEffect(graphicsDevice, null);
            effect.VertexColorEnabled = true;
            effect.TextureEnabled = false;
            effect.LightingEnabled = false;
            effect.World = Matrix.Identity;
            // The camera sits at the origin looking down -Z, so the z = 0 vertices rely on the
            // projection set through SetProjection.
            effect.View = Matrix.CreateLookAt(Vector3.Zero, Vector3.Forward, Vector3.Up);

            // Initialize vertex declaration.
            vertexDeclaration =
                new VertexDeclaration(
                    graphicsDevice, VertexPositionColor.VertexElements);

            // Allocate vertices.
            vertices = new VertexPositionColor[maxVertexCount];
        }

        // Sets the projection used by the effect.
        public void SetProjection(Matrix projection)
        {
            if (effect != null)
            {
                effect.Projection = projection;
            }
        }

        // Begin command that begins batching lines.
        public void Begin()
        {
            // Clears the batch without drawing it; anything left unflushed is lost.
            currentIndex = 0;
            lineCount = 0;
        }

        // Draws a simple line.
        public void DrawLine(Vector2 start, Vector2 end, Color color)
        {
            DrawLine(
                 new VertexPositionColor(new Vector3(start, 0.0f), color),
                 new VertexPositionColor(new Vector3(end, 0.0f), color));
        }

        // Draws a simple gradient line.
        public void DrawLine(Vector2 start, Vector2 end,
            Color startColor, Color endColor)
        {
            DrawLine(
                 new VertexPositionColor(new Vector3(start, 0.0f), startColor),
                 new VertexPositionColor(new Vector3(end, 0.0f), endColor));
        }

        // Draws a complex line, with every vertex parameter set freely.
        public void DrawLine(VertexPositionColor start, VertexPositionColor end)
        {
            // Flushes once fewer than two slots remain, so the 512-slot array holds at most 255
            // lines per draw call.
            if (currentIndex >= vertices.Length - 2)
            {
                // Maximum capacity hit, so we need to flush what we have,
                // and continue anew.
                this.End();
                this.Begin();
            }


            // Consecutive vertex pairs form one LineList segment, so vertices must always be added
            // two at a time.
            vertices[currentIndex++] = start;
            vertices[currentIndex++] = end;
            lineCount++;
        }
        public void DrawPolygon(VectorPolygon polygon, Color color)
        {
            DrawPolygon(polygon, color, false);
        }
        // Draws a polygon.
        public void DrawPolygon(VectorPolygon polygon, Color color, bool dashed)
        {

            if (polygon == null)
            {
                throw new ArgumentNullException("polygon");
            }

            // With dashed set, every other edge is skipped; an odd point count leaves one gap at
            // the closing edge.
            int increment = dashed ? 2 : 1;

            for (int i = 0; i < polygon.TransformedPoints.Length; i += increment)
            {
                // Flushes in the middle of a polygon, so a large polygon can be split across
                // several draw calls.
                if (currentIndex >= vertices.Length - 2)
                {
                    // Maximum capacity hit, so we need to flush what we have,
                    // and continue anew.
                    this.End();
                    this.Begin();
                }

                // The modulo wraps i + 1 back to point 0, which closes the outline.
                vertices[currentIndex].Position.X =
                  polygon.TransformedPoints[i % polygon.TransformedPoints.Length].X;
                vertices[currentIndex].Position.Y =
                  polygon.TransformedPoints[i % polygon.TransformedPoints.Length].Y;
                vertices[currentIndex++].Color = color;
                vertices[currentIndex].Position.X =
                  polygon.TransformedPoints[(i + 1) % polygon.TransformedPoints.Length].X;
                vertices[currentIndex].Position.Y =
                  polygon.TransformedPoints[(i + 1) % polygon.TransformedPoints.Length].Y;
                vertices[currentIndex++].Color = color;
                lineCount++;
            }
        }

        // End command that ends the batching, and sends the lines to
        // be rendered.
        public void End()
        {
            // Skips the device and effect setup entirely when nothing is batched.
            if (currentIndex == 0)
            {
                // Nothing to draw.
                return;
            }

            graphicsDevice.VertexDeclaration = vertexDeclaration;
            // Standard alpha blending, so the colour alpha controls the fades.
            graphicsDevice.RenderState.AlphaBlendEnable = true;
            graphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
            graphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;

            // Draw batched lines.
            effect.Begin();
            for (int i = 0; i < effect.CurrentTechnique.Passes.Count; ++i)
            {
                effect.CurrentTechnique.Passes[i].Begin();
                // Draw the batched vertices to produce lines.
                graphicsDevice.DrawUserPrimitives(
                    PrimitiveType.LineList, vertices, 0, lineCount);
                effect.CurrentTechnique.Passes[i].End();
            }
            effect.End();

        }

        // Clean up.
        public void Dispose()
        {
            if (effect != null)
            {
                effect.Dispose();
                effect = null;
            }
            if (vertexDeclaration != null)
            {
                vertexDeclaration.Dispose();
                vertexDeclaration = null;
            }
        }
    }
}
