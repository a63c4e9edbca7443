/*
 * Lets nested scroll views share drags. A drag that starts mostly along an axis this ScrollRect
 * does not scroll is passed to the matching handlers on every ancestor instead of being handled
 * here. The choice is made once in OnBeginDrag, kept in routeToParent for OnDrag, and cleared in
 * OnEndDrag.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public partial class ScrollRectEx : ScrollRect {

	public override void OnInitializePotentialDrag(PointerEventData eventData) {

		// Pass the event to all parents
		DoForParents<IInitializePotentialDragHandler>((parent) => { parent.OnInitializePotentialDrag(eventData); });
		// This object should too
		base.OnInitializePotentialDrag(eventData);
	}

	bool routeToParent = false;

	public override void OnDrag(PointerEventData eventData) {
		if (routeToParent)
			DoForParents<IDragHandler>((parent) => { parent.OnDrag(eventData); });
		else
			base.OnDrag(eventData);
	}

	public override void OnBeginDrag(PointerEventData eventData) {
		// Example: a vertical-only view given a delta of (5, 2) routes the drag to its parents. A
		// tie such as (3, 3) is handled here.
		if (!horizontal && Math.Abs(eventData.delta.x) > Math.Abs(eventData.delta.y))
			routeToParent = true;
		else if (!vertical && Math.Abs(eventData.delta.x) < Math.Abs(eventData.delta.y))
			routeToParent = true;
		else
			routeToParent = false;
		
		if (routeToParent)
			DoForParents<IBeginDragHandler>((parent) => { parent.OnBeginDrag(eventData); });
		else
			base.OnBeginDrag(eventData);
	}

	public override void OnEndDrag(PointerEventData eventData) {
		if (routeToParent)
			DoForParents<IEndDragHandler>((parent) => { parent.OnEndDrag(eventData); });
		else
			base.OnEndDrag(eventData);
		
		routeToParent = false;
	}

	// Hands each component of each ancestor, from the parent upward, that is a T to the action.
	void DoForParents<T>(Action<T> action) {
		for (Transform parent = transform.parent; parent != null; parent = parent.parent)
			foreach (T handler in parent.GetComponents<T>())
				action(handler);
	}

}
