/*
 * Lazily fetches a value through the given delegate and caches it once it is non-null.
 */
using UnityEngine;

public class ComRef<T>{
	public delegate T GetRefDelegate();
	GetRefDelegate GetRef = null;
	
	T _ref = default(T);
	
	public ComRef( GetRefDelegate getRef ){
		GetRef = getRef;
	}
	
	public bool IsValid(){
		return (Ref != null);
	}
	
	public T Ref{
		get{
			if (_ref != null) {
				return _ref;
			}
			// Null results stay uncached, so every later read, IsValid included, calls the
			// delegate again.
			if (GetRef != null) {
				_ref = GetRef();
			}
			return _ref;
		}
	}
}
