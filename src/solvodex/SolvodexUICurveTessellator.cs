/*
 * Bends a UI Graphic's mesh around a vertical cylinder whose radius and slice count come from the
 * nearest SolvodexUICurve on this object or above it. Refresh resolves the curve, the Graphic and
 * a center anchor, then assigns the curve's text or image material. ModifyMesh then either writes
 * cylinder parameters into vertex channels for hardware tessellation or bends vertices on the CPU,
 * slicing image quads first. The anchor's curve-space center is cached on each rebuild, and Update
 * re-dirties vertices when it moves.
 */
using UnityEngine;
using UnityEngine.UI;

namespace solvodex
{
[RequireComponent(typeof(Graphic))]
[ExecuteInEditMode]
[DisallowMultipleComponent]
[AddComponentMenu("SolvodexUI/CurveTessellator")]
public class SolvodexUICurveTessellator : BaseMeshEffect
{
	private ComRef<SolvodexUICurveTessellator> _centerAnchor;
	private ComRef<SolvodexUICurve> _curve = null;
	private ComRef<Graphic> _graphic = null;
	private Material _material = null;
	private System.Collections.Generic.List<UIVertex> _verts = null;
	private Vector3 _cachedCenter = Vector3.zero;

	public bool IsCenterAnchor = false;

	public bool IsValid
	{
		// False until Refresh has found a curve, and false while either component is disabled.
		get { return _curve != null && _curve.IsValid() && _curve.Ref.enabled && this.enabled; }
	}

	public Material material
	{
		get { return _material; }
	}

	public bool HWTessellation
	{
		get
		{
			if (_curve.Ref == null) return false;
			return _curve.Ref.HWTessellation;
		}
	}

	protected override void Start()
	{
		base.Start();
		Refresh();
	}

	protected override void OnTransformParentChanged()
	{
		base.OnTransformParentChanged();
		Refresh();
	}

	void OnEnable()
	{
		base.OnEnable();
		Refresh();
	}

	void OnDisable()
	{
		base.OnDisable();
		// this.enabled is already false here, so Refresh takes the invalid branch and strips the
		// curve material from the Graphic.
		Refresh();
	}

	public void Refresh()
	{
		_curve = new ComRef<SolvodexUICurve>(  delegate() { return gameObject.GetComponentInParent<SolvodexUICurve>(); } );
		_graphic = new ComRef<Graphic>(delegate() { return gameObject.GetComponent<Graphic>(); });

		if (_graphic.Ref == null) return;

		if ( !IsValid )
		{
			_material = null;
			_graphic.Ref.material = null;
			_graphic.Ref.SetMaterialDirty();
			return;
		}

		// The anchor is the nearest ancestor tessellator flagged IsCenterAnchor; the search starts
		// at the parent, and with none found this component is its own anchor.
		_centerAnchor = new ComRef<SolvodexUICurveTessellator>( delegate() {
			for( Transform iter = this.transform.parent; iter; iter = iter.parent )
			{
				SolvodexUICurveTessellator d = iter.GetComponent<SolvodexUICurveTessellator>();
				if ( d && d.IsCenterAnchor )
				{
					return d;
				}
				
			}
			return this;
		});

		InstallMaterial();
		_graphic.Ref.SetAllDirty();
	}

	private void InstallMaterial()
	{
		if ( !IsValid ) return;

		if ( _graphic.Ref is Text )
		{
			_material = _curve.Ref.TextMaterial;
			
		}
		else
		{
			_material = _curve.Ref.ImageMaterial;
		}

		_graphic.Ref.material = _material;
		_graphic.Ref.SetMaterialDirty();
	}

	void Update()
	{
		if ( !IsValid ) return;

		// The anchor has moved since the last mesh rebuild, so the bent vertices are stale.
		if ( _cachedCenter != _centerAnchor.Ref.CavansSpaceCenter() )
		{
			_graphic.Ref.SetVerticesDirty();
		}
	}

	private UIVertex CylinderMapVertex(UIVertex v)
	{
		var r = _curve.Ref.Radius;
		// x is read as arc length along the cylinder and t is its angle; subtracting r keeps x = 0
		// at z = 0. Example with r = 100: x = 157.08 gives t ≈ 1.571, so x becomes 100 and z
		// becomes -100.
		var t = v.position.x / r;
		v.position.x = Mathf.Sin(t) * r;
		v.position.z = Mathf.Cos(t) * r;
		v.position.z -= r;
		return v;
	}

	private void Tesselate(VertexHelper vh)
	{
		if (_verts == null) _verts = new System.Collections.Generic.List<UIVertex>();

		vh.GetUIVertexStream(_verts);
		
		// The stream holds six vertices per quad, two triangles; entries 0, 1, 4 and 2 pick its
		// four distinct corners, and quad width is measured from entry 0 to entry 3.
		int qn = _verts.Count / 6;
		UIVertex[] quads = new UIVertex[qn*4];
		int cnt = 0;
		for(int i = 0; i < _verts.Count; i+=6)
		{
			quads[cnt++] = _verts[i];
			quads[cnt++] = _verts[i+1];
			quads[cnt++] = _verts[i+4];
			quads[cnt++] = _verts[i+2];
		}
		vh.Clear();

		var m = this.transform.worldToLocalMatrix * _curve.Ref.transform.localToWorldMatrix;
		var cm = LocalToCanvas * m;
		var rot = Quaternion.LookRotation(cm.GetColumn(2), cm.GetColumn(1));
		var position = cm.GetColumn(3);

		// ulen is the target slice width. Example: curve width 300 and Slice 10 give 30, so a
		// 100-wide quad splits into 3 slices of 33.3, and a quad narrower than 30 keeps one slice.
		float ulen = (_curve.Ref.transform as RectTransform).rect.width / _curve.Ref.Slice;
		UIVertex v = new UIVertex();

		int tessCount = 0;
		for(int i = 0; i < qn; i++)
		{
			int qidx = i * 4;
			float qdx = quads[qidx+3].position.x - quads[qidx+0].position.x;
			float qdu = quads[qidx+3].uv0.x - quads[qidx+0].uv0.x;
			int tessTimes = (int)(qdx / ulen);
			tessTimes = tessTimes == 0 ? 1 : tessTimes;
			for( int j = 0; j < tessTimes; j++ )
			{
				//"Slice down" the original quad and output it as a new quad.
				float dx = 1.0f / (tessTimes) * qdx;
				float du = 1.0f / (tessTimes) * qdu;

				// Each slice emits only its left edge pair; the right edge of the last slice is
				// added once after the loop, so a quad with n slices yields 2n + 2 vertices.
				v = quads[qidx+0];
				v.position.x += j*dx;
				v.uv0.x += j*du;
				// Every vertex carries this element's rotation on the cylinder as a quaternion in
				// tangent and its position in normal.
				v.tangent = new Vector4(rot.x, rot.y, rot.z, rot.w);
				v.normal = position;
				v = CylinderMapVertex(v);
				vh.AddVert(v);
				v = quads[qidx+1];
				v.position.x += j*dx;
				v.uv0.x += j*du;
				v.tangent = new Vector4(rot.x, rot.y, rot.z, rot.w);
				v.normal = position;
				v = CylinderMapVertex(v);
				vh.AddVert(v);
			}

			v = quads[qidx+2];
			v.tangent = new Vector4(rot.x, rot.y, rot.z, rot.w);
			v.normal = position;
			v = CylinderMapVertex(v);
			vh.AddVert(v);
			v = quads[qidx+3];
			v.tangent = new Vector4(rot.x, rot.y, rot.z, rot.w);
			v.normal = position;
			v = CylinderMapVertex(v);
			vh.AddVert(v);

			for(int j = 0; j < tessTimes; j++)
			{
				// Triangles join consecutive edge pairs; tessCount is the index of this quad's
				// first vertex in the rebuilt mesh.
				int offset = j*2 +tessCount;
			
				vh.AddTriangle(offset+0, offset+1, offset+2);
				vh.AddTriangle(offset+1, offset+3, offset+2);
			}
			tessCount += (tessTimes+1)*2;
		}
	}

	public Vector3 CavansSpaceCenter()
	{
		if ( !IsValid ) return new Vector3();

		var rc = (transform as RectTransform).rect.center;
		Vector3 v = Vector3.zero;
		
		v.x = rc.x;
		v.y = rc.y;

		Matrix4x4 m = _curve.Ref.transform.worldToLocalMatrix * this.transform.localToWorldMatrix;
		v = m.MultiplyPoint3x4(v);

		return v;
	}

	public override void ModifyMesh(VertexHelper vh)
	{
		if (!IsActive())
			return;

		if ( !IsValid ) return;

		// The hardware path leaves positions flat and passes radius in uv1.x, slice width in uv1.y
		// and the anchor center in normal.
		if ( this.HWTessellation )
		{
			float ulen = (_curve.Ref.transform as RectTransform).rect.width / _curve.Ref.Slice;
			float rad = _curve.Ref.Radius;
			Vector3 cc = _centerAnchor.Ref.CavansSpaceCenter();
			_cachedCenter = cc;
			UIVertex v = new UIVertex();
			for(int i = 0; i < vh.currentVertCount; i++ )
			{
				vh.PopulateUIVertex(ref v, i);
				v.uv1.x = rad;
				v.uv1.y = ulen;
				v.normal = cc;
				vh.SetUIVertex(v, i);
			}
		}else
		{
			// Text vertices are bent in place without slicing; other graphics are sliced first.
			if ( _graphic.Ref is Text )
			{
				ModifyTextMesh(vh);
			}else
			{
				Tesselate(vh);
			}
			_cachedCenter = _centerAnchor.Ref.CavansSpaceCenter();
		}
	}

	void ModifyTextMesh( VertexHelper vh )
	{
		var r = _curve.Ref.Radius;

		var m = this.transform.worldToLocalMatrix * _curve.Ref.transform.localToWorldMatrix;
		var cm = LocalToCanvas * m;
		var rot = Quaternion.LookRotation(cm.GetColumn(2), cm.GetColumn(1));
		var position = cm.GetColumn(3);
		UIVertex v = new UIVertex();
		for(int i = 0; i < vh.currentVertCount; i++ )
		{
			vh.PopulateUIVertex(ref v, i);
			float t = v.position.x / r;
			v.position.x = Mathf.Sin(t) * r;
			v.position.z = Mathf.Cos(t) * r;
			v.position.z -= r;
			v.tangent = new Vector4(rot.x, rot.y, rot.z, rot.w);
			v.normal = position;
			vh.SetUIVertex(v, i);
		}
	}

	public Matrix4x4 LocalToCanvas
	{
		get
		{
			// m maps this element's local space into the curve's local space; with an invalid
			// setup it is returned unbent.
			Matrix4x4 m = _curve.Ref.transform.worldToLocalMatrix * this.transform.localToWorldMatrix;
			if ( !IsValid ) return m;

			Vector3 o = Vector3.zero;
			Vector3 p = m.GetColumn(3);
			float r = _curve.Ref.Radius;

			// o is the cylinder axis at the element's height, and the element's z offset adds to
			// the radius. Example: r = 100 and p = (0, y, 0) give t = 0, p unchanged and d = (0,
			// 0, 1), so f is just m's own rotation.
			o.y = p.y;
			o.z = -r;

			float l = r + p.z;
			float t = p.x / r;
			p.x = Mathf.Sin(t) * l;
			p.z = Mathf.Cos(t) * l - r;
			
			Vector3 d = p - o;
			d.Normalize();
			Quaternion f = Quaternion.LookRotation(d) * Quaternion.LookRotation(m.GetColumn(2), m.GetColumn(1));
			// Scale from m is not carried into the result.
			Vector3 scale = Vector3.one;
			return Matrix4x4.TRS(p, f, scale);
		}
	}

	//local coordinate to the WORLD coordinate as a whole
	public Matrix4x4 LocalToWorld
	{
		get
		{
			Matrix4x4 matrix = _curve.Ref.transform.localToWorldMatrix;
			return matrix * LocalToCanvas;
		}
	}

	//transform a mesh from the world space to the local space, counteracting the effect of CanvasTessellator
	public Matrix4x4 WorldToLocal
	{
		get { return LocalToWorld.inverse; }
	}
}
}
