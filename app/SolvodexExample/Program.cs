// The solvodex UI toolkit's example (the toolkit is otherwise used only from scenes): a canvas bent
// onto a cylinder, one slate button packed into the slate batch's atlas, a gaze ray that hits the
// button through the toolkit's raycaster and fires its enter and click, and the atlas tiles the
// batch gave out.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using solvodex;

static class Program
{
    const float Radius = 1000f;
    const float FrameTime = 1f / 60f;

    static int Main()
    {
        // The canvas: 1600 x 900 units on a cylinder of radius 1000, cut into 20 slices; the
        // raycaster and the slate batch sit beside the curve.
        GameObject canvasObject = new GameObject("Canvas");
        canvasObject.AddComponent<Canvas>();
        ((RectTransform)canvasObject.transform).sizeDelta = new Vector2(1600, 900);
        SolvodexUICurve curve = canvasObject.AddComponent<SolvodexUICurve>();
        curve.Radius = Radius;
        curve.Slice = 20;
        SolvodexUIRaycaster raycaster = canvasObject.AddComponent<SolvodexUIRaycaster>();
        SolvodexUISlateBatch slateBatch = canvasObject.AddComponent<SolvodexUISlateBatch>();

        // The button: 300 x 100, its centre 400 units of arc right of the canvas centre.
        GameObject buttonObject = new GameObject("PlayButton");
        buttonObject.transform.SetParent(canvasObject.transform, false);
        RectTransform buttonRect = (RectTransform)buttonObject.transform;
        buttonRect.sizeDelta = new Vector2(300, 100);
        buttonRect.localPosition = new Vector3(400, 0, 0);
        SolvodexUISimpleButton button = buttonObject.AddComponent<SolvodexUISimpleButton>();
        button.LabelText = "Play";
        buttonObject.AddComponent<SolvodexUICurveTessellator>();
        button.OnEnter = delegate { Console.WriteLine("event: enter, button state " + button.ButtonState); };
        button.OnClick = delegate { Console.WriteLine("event: click, button state " + button.ButtonState); };

        // The eye sits on the cylinder's axis, so a turn of the head by a radians looks at arc
        // length a * Radius.
        GameObject gaze = new GameObject("Gaze");
        gaze.transform.position = new Vector3(0, 0, -Radius);
        raycaster.RayEmitter = gaze;

        List<SolvodexUITextureBatch.Tile> tiles = new List<SolvodexUITextureBatch.Tile>();
        Action step = delegate
        {
            UnityEngine.Engine.Step(FrameTime);
            SolvodexUISlateBatch.TextureProxy proxy = button.targetTexture as SolvodexUISlateBatch.TextureProxy;
            if (proxy != null && !tiles.Contains(proxy.TextureTile))
            {
                tiles.Add(proxy.TextureTile);
            }
        };
        step();
        step();

        List<UIVertex> verts = button.GetMeshVertices();
        float worst = 0;
        foreach (UIVertex v in verts)
        {
            float fromAxis = Mathf.Sqrt(v.position.x * v.position.x + (v.position.z + Radius) * (v.position.z + Radius));
            worst = Mathf.Max(worst, Mathf.Abs(fromAxis - Radius));
        }
        Console.WriteLine("button mesh: " + verts.Count + " vertices, " + button.GetMeshIndices().Count / 3
                          + " triangles, off the radius " + Radius + " by at most " + worst.ToString("F3"));

        List<RaycastResult> miss = Gaze(raycaster, gaze, 0f);
        Console.WriteLine("gaze at 0.00 rad: " + (miss.Count == 0 ? "miss" : "hit " + miss[0].gameObject.name));

        List<RaycastResult> hits = Gaze(raycaster, gaze, 0.4f);
        if (hits.Count == 0)
        {
            Console.WriteLine("gaze at 0.40 rad: miss");
            return 1;
        }
        RaycastResult hit = hits[0];
        Vector3 p = hit.worldPosition;
        Console.WriteLine("gaze at 0.40 rad: hit " + hit.gameObject.name + " at (" + p.x.ToString("F1") + ", "
                          + p.y.ToString("F1") + ", " + p.z.ToString("F1") + "), distance " + hit.distance.ToString("F1")
                          + ", arc " + (Mathf.Atan2(p.x, p.z + Radius) * Radius).ToString("F1"));

        PointerEventData pointer = new PointerEventData(EventSystem.current);
        pointer.pointerCurrentRaycast = hit;
        pointer.pointerEnter = hit.gameObject;
        ExecuteEvents.Execute(hit.gameObject, pointer, ExecuteEvents.pointerEnterHandler);
        step();
        ExecuteEvents.Execute(hit.gameObject, pointer, ExecuteEvents.pointerClickHandler);
        step();

        // One picture per button state: normal, highlight and pressed each got a tile.
        for (int i = 0; i < tiles.Count; i++)
        {
            SolvodexUITextureBatch.Tile tile = tiles[i];
            Console.WriteLine("tile " + (i + 1) + ": " + tile.rect.width + " x " + tile.rect.height
                              + ", occupied " + Format(tile.OccupiedRect, "F0") + ", uv " + Format(tile.UVRect, "F4")
                              + ", padding " + tile.Padding + ", atlas " + tile.texture.name + " "
                              + tile.texture.width + " x " + tile.texture.height);
        }
        Console.WriteLine("batch: " + slateBatch.AllocCount + " allocated, " + slateBatch.FreeCount + " freed, "
                          + slateBatch.CurrentAlloc + " held");

        // Destroying the button gives its tiles back; the next tile of that size takes the same
        // place.
        UnityEngine.Object.Destroy(buttonObject);
        UnityEngine.Engine.Step(FrameTime);
        Console.WriteLine("button destroyed, batch: " + slateBatch.AllocCount + " allocated, " + slateBatch.FreeCount
                          + " freed, " + slateBatch.CurrentAlloc + " held");
        SolvodexUITextureBatch.Tile again = slateBatch.batch.Alloc(300, 100);
        Console.WriteLine("new 300 x 100 tile: occupied " + Format(again.OccupiedRect, "F0")
                          + (tiles.Count > 0 && again.OccupiedRect == tiles[0].OccupiedRect ? ", the place of tile 1" : ""));
        slateBatch.batch.Free(again);
        return 0;
    }

    /// <summary>
    /// Turns the gaze by yaw radians round the vertical axis and asks the raycaster what it hits.
    /// </summary>
    static List<RaycastResult> Gaze(SolvodexUIRaycaster raycaster, GameObject gaze, float yaw)
    {
        gaze.transform.rotation = Quaternion.Euler(0, yaw * Mathf.Rad2Deg, 0);
        List<RaycastResult> results = new List<RaycastResult>();
        raycaster.Raycast(new PointerEventData(EventSystem.current), results);
        return results;
    }

    static string Format(Rect r, string format)
    {
        return "(" + r.x.ToString(format) + ", " + r.y.ToString(format) + ", " + r.width.ToString(format) + ", "
               + r.height.ToString(format) + ")";
    }
}
