// Stand-in for the 2dxFX shader effects plug-in: no shader runs here, so each effect is a component
// with nothing but what it inherits, switched on and off by the game's scripts.
using UnityEngine;

public class _2dxFX_PlasmaRainbow : MonoBehaviour { }

public class _2dxFX_BurningFX : MonoBehaviour { }

public class _2dxFX_Ice : MonoBehaviour { }
