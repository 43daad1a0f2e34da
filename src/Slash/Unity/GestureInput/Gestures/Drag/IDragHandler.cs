namespace Slash.Unity.GestureInput.Gestures.Drag {

	/// <summary>
	/// Receives drags. The handler that consumes OnBeginDrag gets the drag's OnDrag and OnEndDrag,
	/// wherever the pointer moves.
	/// </summary>
	public interface IDragHandler {
		bool OnBeginDrag(BeginDragEventData eventData);

		bool OnDrag(DragEventData eventData);

		bool OnEndDrag(EndDragEventData eventData);
	}

}
