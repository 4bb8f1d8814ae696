/*
 * Stand-in for the iOS and Android native plug-ins, written from the scripts' calls: an event dispatcher,
 * native message boxes and rate pop-ups (printed by the player; a pop-up is answered with the player's
 * `answer WORD`), and the two in-app stores. The stores are billing stand-ins: every purchase fails, unpaid.
 * Only a test's own subclass, installed through `instance`, can make a purchase succeed.
 */
using System.Collections.Generic;
using UnityEngine;

public delegate void EventHandlerFunction(CEvent e);

public class CEvent
{
	public const string COMPLETE = "complete";

	public object			data;
	public EventDispatcher	dispatcher;
}

public class EventDispatcher
{
	private Dictionary<string, List<EventHandlerFunction>> m_dicListener = new Dictionary<string, List<EventHandlerFunction>>();

	public void addEventListener(string eventName, EventHandlerFunction handler)
	{
		List<EventHandlerFunction> listHandler;
		if( !m_dicListener.TryGetValue( eventName, out listHandler ) )
		{
			listHandler = new List<EventHandlerFunction>();
			m_dicListener.Add( eventName, listHandler );
		}
		listHandler.Add( handler );
	}

	public void removeEventListener(string eventName, EventHandlerFunction handler)
	{
		List<EventHandlerFunction> listHandler;
		if( m_dicListener.TryGetValue( eventName, out listHandler ) )
			listHandler.Remove( handler );
	}

	/// <summary>
	/// Calls a snapshot of the listeners, so a listener may remove itself.
	/// </summary>
	protected void dispatch(string eventName, object data)
	{
		List<EventHandlerFunction> listHandler;
		if( !m_dicListener.TryGetValue( eventName, out listHandler ) )
			return;

		CEvent e = new CEvent { data = data, dispatcher = this };
		foreach( EventHandlerFunction handler in listHandler.ToArray() )
			handler( e );
	}
}

public static class IOSNative
{
	public static void showMessage(string title, string msg)
	{
		Host.Write( "native " + title + ": " + msg );
	}
}

public static class AndroidNative
{
	public static void showMessage(string title, string msg)
	{
		Host.Write( "native " + title + ": " + msg );
	}
}

public class IOSRateUsPopUp : EventDispatcher
{
	public static IOSRateUsPopUp Create(string title, string msg)
	{
		IOSRateUsPopUp popup = new IOSRateUsPopUp();
		Host.Write( "popup " + title + ": " + msg );
		Host.PopupAnswer = answer => popup.dispatch( CEvent.COMPLETE, answer );
		return popup;
	}
}

public class AndroidRateUsPopUp : EventDispatcher
{
	public static AndroidRateUsPopUp Create(string title, string msg, string url)
	{
		AndroidRateUsPopUp popup = new AndroidRateUsPopUp();
		Host.Write( "popup " + title + ": " + msg );
		Host.PopupAnswer = answer => popup.dispatch( CEvent.COMPLETE, answer );
		return popup;
	}
}

public class IOSStoreKitResponce
{
	public string productIdentifier;
	public string error;
}

public class IOSStoreKitVerificationResponce
{
	public int status;
}

/// <summary>
/// The iOS store, a billing stand-in: every purchase fails ("transaction_failed"), nothing is paid.
/// </summary>
public class InAppPurchaseManager : EventDispatcher
{
	private static InAppPurchaseManager s_instance;

	public static InAppPurchaseManager instance
	{
		get
		{
			if( s_instance == null )
				s_instance = new InAppPurchaseManager();
			return s_instance;
		}
		set { s_instance = value; }
	}

	public void addProductId(string productId)
	{
	}

	public void loadStore()
	{
	}

	public virtual void buyProduct(string productId)
	{
		Host.Later( () => dispatch( "transaction_failed", new IOSStoreKitResponce { productIdentifier = productId, error = "Payments are not available in this build" } ) );
	}
}

public class AndroidBillingResult
{
	public string	productId;
	public bool		isSuccess = false;
	public string	message;
}

/// <summary>
/// The Android store, a billing stand-in: every purchase answers ON_PRODUCT_PURCHASED unsuccessfully.
/// </summary>
public class AndroidInAppPurchaseManager : EventDispatcher
{
	public const string ON_PRODUCT_PURCHASED = "product_purchased";

	private static AndroidInAppPurchaseManager s_instance;

	public static AndroidInAppPurchaseManager instance
	{
		get
		{
			if( s_instance == null )
				s_instance = new AndroidInAppPurchaseManager();
			return s_instance;
		}
		set { s_instance = value; }
	}

	public void addProduct(string productId)
	{
	}

	public void loadStore()
	{
	}

	public virtual void purchase(string productId)
	{
		Host.Later( () => dispatch( ON_PRODUCT_PURCHASED, new AndroidBillingResult { productId = productId, message = "Payments are not available in this build" } ) );
	}
}
