// Stand-in for NGUI's UILabel: an empty component.
public class UILabel : UnityEngine.MonoBehaviour { }
