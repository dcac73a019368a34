/*
 * Creates a CCLoginContext in Awake, with this ContextView as its root.
 */
using strange.extensions.context.impl;

public class CCLoginRoot : ContextView
{

    public CCLoginRoot()
    {

    }
    private void Awake()
    {
        context = new CCLoginContext(this);
    }
}
