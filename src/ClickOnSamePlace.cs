/*
 * Exposes a click Signal alongside fixed length and time limits.
 */
using strange.extensions.signal.impl;

public class ClickOnSamePlace
{
    public Signal SIGNAL_CLICK = new Signal();
	private const float MAX_LENGTH = 5f;
	private const float MAX_TIME = 0.2f;
}
