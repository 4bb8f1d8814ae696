/*
 * Stand-in for the NGUI user-interface plug-in, written from the scripts' calls: UIRoot, UILabel, UISprite,
 * the position and scale tweens, and UIButtonMessage for the buttons. There is no art; labels and sprites
 * only keep their text and sprite name.
 */
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight;
}

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;

	public void MakePixelPerfect()
	{
	}
}

/// <summary>
/// Common part of the tweens: runs from 0 to 1 over the duration by Time.deltaTime, then stays at the end.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	protected float m_fDuration;
	protected float m_fElapsed;

	protected void Restart(float fDuration)
	{
		m_fDuration	= fDuration;
		m_fElapsed	= 0.0f;
		enabled		= true;
		if( m_fDuration <= 0.0f )
			Finish();
	}

	private void Update()
	{
		m_fElapsed += Time.deltaTime;
		if( m_fElapsed >= m_fDuration )
		{
			Finish();
			return;
		}
		Sample( m_fElapsed / m_fDuration );
	}

	private void Finish()
	{
		Sample( 1.0f );
		enabled = false;
	}

	protected abstract void Sample(float fFactor);
}

public class TweenPosition : UITweener
{
	private Vector3 m_vFrom;
	private Vector3 m_vTo;

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = go.GetComponent<TweenPosition>();
		if( tween == null )
			tween = go.AddComponent<TweenPosition>();
		tween.m_vFrom	= go.transform.localPosition;
		tween.m_vTo		= pos;
		tween.Restart( duration );
		return tween;
	}

	protected override void Sample(float fFactor)
	{
		transform.localPosition = Vector3.Lerp( m_vFrom, m_vTo, fFactor );
	}
}

public class TweenScale : UITweener
{
	private Vector3 m_vFrom;
	private Vector3 m_vTo;

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = go.GetComponent<TweenScale>();
		if( tween == null )
			tween = go.AddComponent<TweenScale>();
		tween.m_vFrom	= go.transform.localScale;
		tween.m_vTo		= scale;
		tween.Restart( duration );
		return tween;
	}

	protected override void Sample(float fFactor)
	{
		transform.localScale = Vector3.Lerp( m_vFrom, m_vTo, fFactor );
	}
}

/// <summary>
/// A button: a click calls functionName on target, passing the button's own object.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject	target;
	public string		functionName;

	void OnClick()
	{
		target.SendMessage( functionName, gameObject, SendMessageOptions.DontRequireReceiver );
	}
}
