/*
 * Tests the 3D GUI pieces inside a loaded level: digit rows and slot numbers, the score pop-up,
 * the sliding panel with its black back, buttons with their pulse and blocked looks, the slider
 * knob and the level timer. Input goes through Board.Press and Host.SetInput at screen points, so
 * the buttons tested sit before the camera with box colliders. A check of o == null uses
 * UnityEngine.Object's equality, which holds once the object is destroyed even though the
 * reference is kept.
 */
using UnityEngine;
using Xunit;

public class GuiTests
{
    static Transform Cam()
    {
        return Board.Find<Camera>().transform;
    }

    static float Alpha(Component c)
    {
        // Reads the alpha of _TintColor, the colour these tests check fades on.
        return c.renderer.material.GetColor("_TintColor").a;
    }

    [Fact]
    public void NumbersShowDigitsAndScoresPopUp()
    {
        My3DGuiLineNumbers line = null;
        My3DGuiNumber slots = null;
        Board.Load(block => {
            line = Scene.Make<My3DGuiLineNumbers>("Line", null, Vector3.zero);
            line.numberPos = Scene.Make<Transform>("numberPos", line.transform, Vector3.zero);
            line.space = 0.1f;
            line.textCenter = true;
            slots = Scene.Make<My3DGuiNumber>("Slots", null, Vector3.zero);
            slots.complectNumbers = new[] {
                Scene.Make<Transform>("s0", slots.transform, Vector3.right),
                Scene.Make<Transform>("s1", slots.transform, Vector3.zero)
            };
        });
        Host.Frame(Board.FRAME);
        // The digits appear at once, and d[0] is the line itself. Centred with 0.1 spacing, three
        // digits span 0.2, so the children at 1 and 2 sit at -0.1 and 0.
        line.SetNumber(123);
        Transform[] d = line.GetComponentsInChildren<Transform>();
        Assert.Equal("123", Board.Read(line));
        Assert.Equal(-0.1f, d[1].localPosition.x, 3);
        Assert.Equal(0, d[2].localPosition.x, 3);
        line.SetNumber(45);
        Host.Frame(Board.FRAME);
        Assert.Equal("45", Board.Read(line));
        line.Reset();
        Host.Frame(Board.FRAME);
        Assert.Equal("", Board.Read(line));

        slots.SetNumber(42);
        // A second SetNumber before any frame still shows only 47, and the 0.3 alpha reaches both
        // slots.
        slots.SetNumber(47);
        slots.SetAlpha = 0.3f;
        Host.Frame(Board.FRAME);
        d = slots.GetComponentsInChildren<Transform>();
        Assert.Equal("47", Board.Read(slots));
        Assert.Equal(Vector3.right, d[2].localPosition);
        Assert.Equal(0.3f, Alpha(d[1]));
        Assert.Equal(0.3f, Alpha(d[2]));
        slots.Reset();
        slots.SetNumber(47);
        Host.Frame(Board.FRAME);
        Assert.Equal("47", Board.Read(slots));
        // A number with fewer digits than slots leaves the other slot empty.
        slots.SetNumber(5);
        Host.Frame(Board.FRAME);
        Assert.Equal("5", Board.Read(slots));

        ControllerScores.AddScores(ControllerScores.HowMuch.SheepFinish, new Vector3(1, 0, 2));
        ControllerScores.AddScores(ControllerScores.HowMuch.FinishPoint, Vector3.zero);
        // SheepFinish gives 100, shown by a pop-up at the place passed; FinishPoint gives the
        // other 10.
        Assert.Equal(110, ControllerScores.Scores);
        Nomber3D pop = Board.Find<Nomber3D>();
        Assert.Equal("100", Board.Read(pop));
        Host.Frame(Board.FRAME);
        Vector3 at = pop.transform.position;
        Assert.Equal(1, at.x, 3);
        Assert.Equal(2, at.z, 3);
        // The pop-up starts just above that point, rises more than 2 within 1.1 s, and is
        // destroyed by 1.4 s.
        Assert.InRange(at.y, 0.3f, 0.5f);
        Board.Run(1.1f);
        Assert.True(pop != null && pop.transform.position.y > at.y + 2);
        Board.Run(0.3f);
        Assert.True(pop == null);
    }

    [Fact]
    public void PanelSlidesInThenOutClosingBehindTheBlackBack()
    {
        Board.Load(block => { });
        Host.Frame(Board.FRAME);
        Panel panel = PanelLevelMenu.Add();
        string events = "";
        panel.Close_PanelStartFx += o => events += "S";
        panel.Close_Panel += o => events += "C";
        Host.Frame(Board.FRAME);
        // The panel starts below -1.3 and slides up to 0 within 3 s, with the black back faded in
        // to 0.25.
        Assert.True(panel.transform.localPosition.y < -1.3f);
        Assert.True(Board.RunUntil(() => System.Math.Abs(panel.transform.localPosition.y) < 0.005f, 3));
        Renderer back = Board.Find<PanelBlackBack>().renderer;
        Assert.True(back.enabled);
        Assert.Equal(0.25f, Alpha(back));
        // Button 2 starts the close, and only Close_PanelStartFx fires until the panel is gone.
        Board.Press(panel.listButtoms[2]);
        Assert.Equal("S", events);
        // Frames of 0.15 s step past the 0.02 window below the top and still close it.
        for (int i = 0; i < 14 && panel != null; i++) Host.Frame(0.15f);
        Assert.True(panel == null);
        Assert.Equal("SC", events);
        Assert.False(back.enabled);
        Assert.Equal(0, Alpha(back));
    }

    [Fact]
    public void PressReachesOnlyAnUnblockedButtonWithItsPulse()
    {
        PanelButton button = null;
        Board.Load(block => {
            button = Scene.Make<PanelButton>("B", Cam(), new Vector3(0, 0, 3));
            button.gameObject.AddComponent<BoxCollider>();
        });
        int clicks = 0;
        button.Click_Buttom += o => clicks++;
        Host.Frame(Board.FRAME);
        Board.Press(button);
        Assert.Equal(1, clicks);
        // A press clicks once and pulses the button larger; its scale is back to 1 within 0.5 s.
        Assert.True(button.transform.localScale.y > 1);
        Board.Run(0.5f);
        Assert.Equal(1f, button.transform.localScale.y);
        button.OnTouchDown(); // no button down this frame
        Host.SetInput(Vector3.zero, true, false); // outside it
        Host.Frame(Board.FRAME);
        button.blocked = true;
        Board.Press(button);
        // The direct touch with no button down, the press outside and the press while blocked add
        // no click.
        Assert.Equal(1, clicks);

        // Hide hides the renderer only while the button is blocked; Alpha shows 0.5 when unblocked
        // and 0.25 when blocked.
        button.blockedEffect = PanelButton.EffectBlocked.Hide;
        Host.Frame(Board.FRAME);
        Assert.False(button.renderer.enabled);
        button.blocked = false;
        Host.Frame(Board.FRAME);
        Assert.True(button.renderer.enabled);
        button.blockedEffect = PanelButton.EffectBlocked.Alpha;
        Host.Frame(Board.FRAME);
        Assert.Equal(0.5f, Alpha(button));
        button.blocked = true;
        Host.Frame(Board.FRAME);
        Assert.Equal(0.25f, Alpha(button));
    }

    [Fact]
    public void SliderFollowsTheMouseWithinItsSizeUntilReleased()
    {
        PanelButtonScroll knob = null;
        Board.Load(block => {
            Transform panel = Scene.Make<Transform>("P", Cam(), new Vector3(0, 0, 3));
            // Turned to face the camera: the knob's level rises to screen right.
            panel.localRotation = Quaternion.Euler(0, 180, 0);
            knob = Scene.Make<PanelButtonScroll>("K", panel, Vector3.zero);
            knob.gameObject.AddComponent<BoxCollider>();
            knob.SizeScroll = 0.5f;
        });
        Host.Frame(Board.FRAME);
        Vector3 at = knob.transform.position;
        // The mouse then moves with no button event. Moving 0.25 world units along x drags the
        // knob to level 0.5, that is 0.25 / SizeScroll.
        Board.Press(knob);
        Host.SetInput(Camera.main.WorldToScreenPoint(at + new Vector3(0.25f, 0, 0)), false, false);
        Board.Run(2);
        Assert.Equal(0.5f, knob.GetScrollLevel, 2);
        int scrolls = 0;
        knob.Scroll_Buttom += o => scrolls++;
        Vector3 far = new Vector3(800, 300, 0);
        // Far to screen right the level stops at 1, and Scroll_Buttom fires while it changes.
        Host.SetInput(far, false, false);
        Board.Run(1);
        Assert.Equal(1, knob.GetScrollLevel, 3);
        Assert.True(scrolls > 0);
        // After the release, moving over the knob without a press leaves it at 1.
        Host.SetInput(far, false, true);
        Host.Frame(Board.FRAME);
        Host.SetInput(Camera.main.WorldToScreenPoint(knob.transform.position), false, false);
        Host.Frame(Board.FRAME);
        Host.SetInput(Vector3.zero, false, false);
        Board.Run(1);
        Assert.Equal(1, knob.GetScrollLevel, 3);

        knob.SetScrollLevel = 0.4f;
        // Level times SizeScroll gives the knob's offset: 0.4 × 0.5 = 0.2, negative in local x
        // because the panel is turned. Values out of range clamp to 1 and 0.
        Assert.Equal(-0.2f, knob.transform.localPosition.x, 3);
        knob.SetScrollLevel = 2;
        Assert.Equal(1, knob.GetScrollLevel, 3);
        knob.SetScrollLevel = -1;
        Assert.Equal(0, knob.GetScrollLevel, 3);
    }

    [Fact]
    public void TimeRunningOutShowsTimeOverAndPausesButDecSecondEndsNoLevel()
    {
        Board.Load(block => { }, 1.5f);
        Board.Run(0.2f);
        // The panel shows by 0.7 s, though 1.5 s were given, so DecSecond shortened the time left.
        ControllerTime.DecSecond();
        Board.Run(0.2f);
        Assert.Null(Board.Find<PanelTimeOver>());
        Board.Run(0.3f);
        Assert.NotNull(Board.Find<PanelTimeOver>());
        Assert.Equal(0, Time.timeScale);

        Board.Load(block => { }, 0.5f);
        Host.Frame(Board.FRAME);
        // With 0.5 s given, a DecSecond after one frame brings no time over panel even a second
        // later.
        ControllerTime.DecSecond();
        Board.Run(1);
        Assert.Null(Board.Find<PanelTimeOver>());
    }
}
