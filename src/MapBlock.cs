using UnityEngine;

/// <summary>
/// A part of the board: hides the units below it at start and, once show is set, brings them in
/// layer by layer, each growing to its own scale, and turns them on.
/// </summary>
public class MapBlock : MonoBehaviour
{
    private const float SHOW_SPEED = 2f;

    public bool show;

    private IUnitMapShow[] units;
    private ShowFxLayer layer = ShowFxLayer.Start;
    private float scale;
    private bool shown;

    void Awake()
    {
        useGUILayout = false;
    }

    // Units set up in their Start what Show and UnitActive use, so they are touched from Update.
    void Update()
    {
        if (units == null) {
            units = GetComponentsInChildren<IUnitMapShow>();
            foreach (IUnitMapShow unit in units) {
                unit.Show = false;
            }
        }
        if (show && !shown) {
            ShowLayer();
        }
    }

    private void ShowLayer()
    {
        scale = Mathf.Min(1f, scale + SHOW_SPEED * Time.deltaTime);
        bool any = false;
        foreach (IUnitMapShow unit in units) {
            if (unit.GetFxLayer == layer && unit.Go != null) {
                any = true;
                if (!unit.Show) {
                    unit.Show = true;
                }
                Vector3 s = unit.StartLocalScale;
                ShowFxTip tip = unit.GetFxTip;
                unit.Go.transform.localScale = new Vector3(
                    (tip == ShowFxTip.Scale || tip == ShowFxTip.ScaleOnlyX) ? s.x * scale : s.x,
                    (tip == ShowFxTip.Scale) ? s.y * scale : s.y,
                    (tip == ShowFxTip.Scale || tip == ShowFxTip.ScaleOnlyZ) ? s.z * scale : s.z);
                if (scale == 1f) {
                    unit.UnitActive = true;
                }
            }
        }
        // An empty layer is passed at once.
        if (scale == 1f || !any) {
            scale = 0;
            if (layer == ShowFxLayer.End) {
                shown = true;
            } else {
                layer++;
            }
        }
    }
}
