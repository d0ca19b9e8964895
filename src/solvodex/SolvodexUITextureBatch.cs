using UnityEngine;
using System.Collections.Generic;

namespace solvodex
{
    /// <summary>
    /// One atlas render texture cut into tiles by a shelf packer. Each tile keeps a border of
    /// padding pixels on every side, so a 64 x 64 tile with padding 4 occupies 72 x 72 of the
    /// atlas. Shelves are rows stacked from the bottom; a tile goes on the lowest-fitting shelf
    /// with room, else on a new shelf as tall as the tile. A freed tile's slot is reused by the
    /// next tile that fits in it (the smallest such slot), or given back to its shelf when it is
    /// the shelf's last one.
    /// </summary>
    public class SolvodexUITextureBatch
    {
        /// <summary>
        /// A rectangle of the atlas: the tile's own pixels (rect, UVRect) inside the occupied
        /// rect, which adds the padding border.
        /// </summary>
        public class Tile
        {
            private SolvodexUITextureBatch _batch;
            private Rect _slot;
            private Rect _occupiedRect;
            private Rect _uvRect;
            private Size _size;
            private int _padding;
            private bool _freed;
            private int _generation;

            internal Tile(SolvodexUITextureBatch batch, Rect slot, int w, int h, int padding)
            {
                _batch = batch;
                _generation = batch._generation;
                _slot = slot;
                _size = new Size(w, h);
                _padding = padding;
                _occupiedRect = new Rect(slot.x, slot.y, w + 2 * padding, h + 2 * padding);

                // The tile's pixels start one padding in from the occupied corner; e.g. 64 x 64
                // at (4, 4) of a 4096 atlas gives (4/4096, 4/4096, 64/4096, 64/4096).
                Size atlas = batch._size;
                _uvRect = new Rect((slot.x + padding) / atlas.width,
                                   (slot.y + padding) / atlas.height,
                                   (float)w / atlas.width,
                                   (float)h / atlas.height);
            }

            public Rect OccupiedRect
            {
                get
                { return _occupiedRect; }
            }

            public Rect UVRect
            {
                get
                { return _uvRect; }
            }

            public IRect rect
            {
                get
                { return _size; }
            }

            public RenderTexture texture
            {
                get
                { return _batch._texture; }
            }

            public int Padding
            {
                get
                { return _padding; }
            }

            /// <summary>
            /// The space held in the atlas: as tall as the tile's shelf and at least as big as the
            /// occupied rect; Free gives back all of it.
            /// </summary>
            internal Rect Slot
            {
                get
                { return _slot; }
            }

            internal SolvodexUITextureBatch Batch
            {
                get
                { return _batch; }
            }

            internal int Generation
            {
                get
                { return _generation; }
            }

            internal bool Freed
            {
                get
                { return _freed; }
                set
                { _freed = value; }
            }
        }

        class Shelf
        {
            public int y;
            public int height;
            public int x;
        }

        Size _size;
        int _padding;
        FilterMode _filterMode;
        int _anisoLevel;

        RenderTexture _texture;

        List<Shelf> _shelves = new List<Shelf>();
        int _shelfTop = 0;
        List<Rect> _freeSlots = new List<Rect>();
        // Counts Releases, so a tile given out before one is not taken back after it.
        int _generation = 0;

        public SolvodexUITextureBatch(Size size, int maxPadding, FilterMode filterMode, int anisoLevel)
        {
            _size = size;
            _padding = Mathf.Max(0, maxPadding);
            _filterMode = filterMode;
            _anisoLevel = anisoLevel;
        }

        /// <summary>
        /// The atlas is created on the first Alloc and again after Release.
        /// </summary>
        void CreateAtlas()
        {
            _texture = new RenderTexture(_size.width, _size.height, 0);
            _texture.name = "SolvodexUITextureBatch";
            _texture.filterMode = _filterMode;
            _texture.anisoLevel = _anisoLevel;
            _texture.wrapMode = TextureWrapMode.Clamp;
        }

        /// <summary>
        /// A tile of w x h pixels plus padding, or null when w or h is not positive or the atlas
        /// has no room.
        /// </summary>
        public Tile Alloc(int w, int h)
        {
            if (w <= 0 || h <= 0)
                return null;

            int ow = w + 2 * _padding;
            int oh = h + 2 * _padding;
            if (ow > _size.width || oh > _size.height)
                return null;

            Rect slot;
            if (!TakeFreeSlot(ow, oh, out slot) && !PlaceOnShelf(ow, oh, out slot))
                return null;

            if (_texture == null)
                CreateAtlas();

            return new Tile(this, slot, w, h, _padding);
        }

        /// <summary>
        /// Gives the tile's slot back; a tile of another batch, one given out before a Release,
        /// or one already freed, is ignored.
        /// </summary>
        public void Free(Tile tile)
        {
            if (tile == null || tile.Batch != this || tile.Generation != _generation || tile.Freed)
                return;

            tile.Freed = true;

            Rect slot = tile.Slot;
            Shelf shelf = ShelfAt((int)slot.y);
            if (shelf != null && (int)slot.xMax == shelf.x)
            {
                // The shelf's last slot: the shelf shrinks back, and so do free slots that now
                // end where it ends.
                shelf.x = (int)slot.x;
                bool shrunk = true;
                while (shrunk)
                {
                    shrunk = false;
                    for (int i = 0; i < _freeSlots.Count; i++)
                    {
                        if ((int)_freeSlots[i].y == shelf.y && (int)_freeSlots[i].xMax == shelf.x)
                        {
                            shelf.x = (int)_freeSlots[i].x;
                            _freeSlots.RemoveAt(i);
                            shrunk = true;
                            break;
                        }
                    }
                }

                // Empty shelves at the top are dropped, so a taller shelf can take their place.
                while (_shelves.Count > 0)
                {
                    Shelf top = _shelves[_shelves.Count - 1];
                    if (top.x != 0)
                        break;
                    _shelfTop = top.y;
                    _shelves.RemoveAt(_shelves.Count - 1);
                }
                return;
            }

            _freeSlots.Add(slot);
        }

        /// <summary>
        /// Drops the atlas and forgets every tile; tiles given out before are no longer valid.
        /// </summary>
        public void Release()
        {
            if (_texture != null)
            {
                Object.Destroy(_texture);
                _texture = null;
            }

            _shelves.Clear();
            _shelfTop = 0;
            _freeSlots.Clear();
            _generation++;
        }

        /// <summary>
        /// The smallest freed slot that holds ow x oh, taken off the free list.
        /// </summary>
        bool TakeFreeSlot(int ow, int oh, out Rect slot)
        {
            slot = new Rect();
            int best = -1;
            float bestArea = float.MaxValue;
            for (int i = 0; i < _freeSlots.Count; i++)
            {
                Rect r = _freeSlots[i];
                float area = r.width * r.height;
                if (r.width >= ow && r.height >= oh && area < bestArea)
                {
                    best = i;
                    bestArea = area;
                }
            }

            if (best < 0)
                return false;

            slot = _freeSlots[best];
            _freeSlots.RemoveAt(best);
            return true;
        }

        /// <summary>
        /// Room on the lowest shelf that is tall enough, else a new shelf of height oh on top.
        /// </summary>
        bool PlaceOnShelf(int ow, int oh, out Rect slot)
        {
            slot = new Rect();
            Shelf best = null;
            for (int i = 0; i < _shelves.Count; i++)
            {
                Shelf s = _shelves[i];
                if (s.height >= oh && s.x + ow <= _size.width && (best == null || s.height < best.height))
                    best = s;
            }

            if (best == null)
            {
                if (_shelfTop + oh > _size.height)
                    return false;

                best = new Shelf();
                best.y = _shelfTop;
                best.height = oh;
                best.x = 0;
                _shelves.Add(best);
                _shelfTop += oh;
            }

            slot = new Rect(best.x, best.y, ow, best.height);
            best.x += ow;
            return true;
        }

        Shelf ShelfAt(int y)
        {
            for (int i = 0; i < _shelves.Count; i++)
            {
                if (_shelves[i].y == y)
                    return _shelves[i];
            }
            return null;
        }
    }
}
