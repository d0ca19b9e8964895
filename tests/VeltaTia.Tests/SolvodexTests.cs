using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using solvodex;
using Xunit;

namespace VeltaTia.Tests
{
    /// <summary>
    /// The solvodex toolkit: the raycaster on a curved canvas, the tessellated mesh, the atlas
    /// tiles. The scene is a 1600 x 900 canvas on a cylinder of radius 1000 (20 slices, so
    /// strips 80 wide) with a 300 x 100 button centred 400 units of arc right of the middle, and
    /// the gaze on the cylinder's axis.
    /// </summary>
    public class SolvodexTests
    {
        const float Radius = 1000f;

        SolvodexUIRaycaster _raycaster;
        GameObject _gaze;
        SolvodexUISimpleButton _button;

        void BuildScene()
        {
            UnityEngine.Engine.Reset();
            GameObject canvas = new GameObject("Canvas");
            canvas.AddComponent<Canvas>();
            ((RectTransform)canvas.transform).sizeDelta = new Vector2(1600, 900);
            SolvodexUICurve curve = canvas.AddComponent<SolvodexUICurve>();
            curve.Radius = Radius;
            curve.Slice = 20;
            _raycaster = canvas.AddComponent<SolvodexUIRaycaster>();
            canvas.AddComponent<SolvodexUISlateBatch>();

            GameObject button = new GameObject("PlayButton");
            button.transform.SetParent(canvas.transform, false);
            ((RectTransform)button.transform).sizeDelta = new Vector2(300, 100);
            button.transform.localPosition = new Vector3(400, 0, 0);
            _button = button.AddComponent<SolvodexUISimpleButton>();
            button.AddComponent<SolvodexUICurveTessellator>();

            _gaze = new GameObject("Gaze");
            _gaze.transform.position = new Vector3(0, 0, -Radius);
            _raycaster.RayEmitter = _gaze;
            UnityEngine.Engine.Step(1f / 60f);
        }

        List<RaycastResult> Gaze(float yaw)
        {
            _gaze.transform.rotation = Quaternion.Euler(0, yaw * Mathf.Rad2Deg, 0);
            List<RaycastResult> results = new List<RaycastResult>();
            _raycaster.Raycast(new PointerEventData(EventSystem.current), results);
            return results;
        }

        [Fact]
        public void RaycasterHitsTheButtonOnTheCurveAndMissesBesideIt()
        {
            BuildScene();

            // The button spans arc 250 to 550, i.e. 0.25 to 0.55 rad from the axis.
            List<RaycastResult> hits = Gaze(0.4f);
            Assert.Single(hits);
            Assert.Same(_button.gameObject, hits[0].gameObject);
            Vector3 p = hits[0].worldPosition;
            Assert.Equal(Radius, Mathf.Sqrt(p.x * p.x + (p.z + Radius) * (p.z + Radius)), 1);
            Assert.Equal(400f, Mathf.Atan2(p.x, p.z + Radius) * Radius, 1);
            Assert.Equal(Radius, hits[0].distance, 1);

            Assert.Single(Gaze(0.3f));
            Assert.Empty(Gaze(0f));
            Assert.Empty(Gaze(0.6f));
        }

        [Fact]
        public void TessellatorPutsTheButtonsVerticesOnTheCylinder()
        {
            BuildScene();

            // 300 wide in strips of 80 gives 3 strips: 4 pairs of vertices, 6 triangles.
            List<UIVertex> verts = _button.GetMeshVertices();
            Assert.Equal(8, verts.Count);
            Assert.Equal(18, _button.GetMeshIndices().Count);
            foreach (UIVertex v in verts)
            {
                Vector3 q = v.position;
                Assert.Equal(Radius, Mathf.Sqrt(q.x * q.x + (q.z + Radius) * (q.z + Radius)), 2);
            }
            Assert.Equal(Mathf.Sin(-150f / Radius) * Radius, verts[0].position.x, 2);
        }

        [Fact]
        public void TextureBatchReusesAFreedTile()
        {
            SolvodexUITextureBatch batch = new SolvodexUITextureBatch(new Size(256, 256), 2, FilterMode.Bilinear, 1);

            SolvodexUITextureBatch.Tile a = batch.Alloc(60, 20);
            SolvodexUITextureBatch.Tile b = batch.Alloc(60, 20);
            Assert.Equal(new Rect(0, 0, 64, 24), a.OccupiedRect);
            Assert.Equal(new Rect(64, 0, 64, 24), b.OccupiedRect);
            Assert.Equal(new Rect(2f / 256, 2f / 256, 60f / 256, 20f / 256), a.UVRect);
            Assert.Equal(60, a.rect.width);
            Assert.Same(a.texture, b.texture);

            batch.Free(a);
            SolvodexUITextureBatch.Tile c = batch.Alloc(60, 20);
            Assert.Equal(a.OccupiedRect, c.OccupiedRect);

            Assert.Null(batch.Alloc(300, 10));
            batch.Release();
        }

        [Fact]
        public void SlateBatchFreeGivesUpTheProxysOwnSurfaces()
        {
            BuildScene();
            SolvodexUISlateBatch slateBatch = _raycaster.GetComponent<SolvodexUISlateBatch>();

            // A slate draws into its proxy's image and text surfaces, which End merges into the
            // proxy's own texture and copies into the tile.
            SolvodexUIRenderTexture proxy = slateBatch.Alloc(60, 20);
            proxy.Begin(60, 20, 1f);
            proxy.End();
            RenderTexture image = proxy.imageRenderTexture;
            Assert.True(image);

            slateBatch.Free(proxy);
            UnityEngine.Engine.Step(1f / 60f);
            Assert.False(image);
        }
    }
}
