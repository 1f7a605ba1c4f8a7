/*
 * Drives Main through single controller cycles and checks its static outputs, either by setting
 * its static inputs and clock directly or through the program's entry point fed from standard
 * input. Each test loads a fresh Main with Controller.Load, but static fields carry over between
 * tests, so every test begins with cycles that set each input it relies on. Cycle writes all
 * inputs and the clock before calling __Main, so one cycle sees one consistent set of inputs.
 */
using System;
using System.IO;
using Xunit;

// Main's inputs and outputs are static fields, so all tests stay in this one class.
public class MainTests
{
    // One cycle; by default all is closed and on, and the refeed opposite to the turntable.
    static void Cycle(Main main, int time, bool door = true, bool reset = false, bool hwOk = true,
        bool machineOn = true, bool? refeed = null, bool resetEdm = false)
    {
        Main.gbSInEStopPanel = Main.gbSInDoorRight = Main.gbSInRoofTop = true;
        Main.gbSInDoorLeft = door;
        Main.gbSPLCOuResetSafety = reset;
        Main.gbSInSM2Ok = hwOk;
        Main.gbSPLCOuMachineOn = machineOn;
        // Reading the turntable output left by the previous cycle makes the feedback contact the
        // opposite of that output, which keeps the EDM block from reporting an error unless a test
        // forces refeed.
        Main.gbSPLCOuRefeedSTO = refeed ?? !Main.gbSOuEnableTurntable;
        Main.gbSPLCOuResetEDMError = resetEdm;
        Main.__timer = time;
        main.__Main();
    }

    static bool[] SafeOutputs() => new[] { Main.gbSOuEnableTurntable, Main.gbSOuOpenValveIn, Main.gbSOuCloseValveOu };

    static bool[] Releases() => new[] { Main.gbOuReleaseEnableTurntable, Main.gbOuReleaseOpenValveIn, Main.gbOuReleaseCloseValveOu };

    [Fact]
    public void StartRunsOneCyclePerLineAndSkipsBadItems()
    {
        StringWriter output = new StringWriter(), errors = new StringWriter();
        Console.SetIn(new StringReader("gbSInEStopPanel=1 gbSInDoorLeft=1 lamp=1 gbSInDoorRight=1 gbSInRoofTop=x gbSInRoofTop=1 gbSPLCOuResetSafety=1\n"));
        Console.SetOut(output);
        Console.SetError(errors);
        // The entry point runs its loop once for the single input line and returns when ReadLine
        // reaches the end of input.
        typeof(Controller).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
        Assert.Matches("^gbOuReleaseCloseValveOu=. (gb[A-Za-z]+=[01] ){6}gbSPLCInSafetyOk=1\r?\n$", output.ToString());
        // lamp=1 matches no input field and x fails int parsing, yet the later gbSInRoofTop=1 is
        // still applied.
        Assert.Equal("skipped: lamp=1 skipped: gbSInRoofTop=x ", errors.ToString().ReplaceLineEndings(" "));
    }

    [Fact]
    public void EmergencyStopNeedsResetEdgeAtStartAndAfterEveryStop()
    {
        Main main = Controller.Load();
        Cycle(main, 0);
        Assert.False(Main.gbSPLCInSafetyOk);
        // Reset goes from false at time 0 to true here, a rising edge, so safety becomes OK.
        Cycle(main, 10, reset: true);
        Assert.True(Main.gbSPLCInSafetyOk);
        Cycle(main, 20, door: false, reset: true);
        Assert.False(Main.gbSPLCInSafetyOk);
        Assert.Equal(new[] { false, false, false }, SafeOutputs());
        // The door closes with the reset still held: no edge, no release.
        Cycle(main, 30, reset: true);
        Assert.False(Main.gbSPLCInSafetyOk);
        Cycle(main, 40);
        Cycle(main, 50, reset: true);
        Assert.Equal(new[] { true, true, true }, SafeOutputs());
    }

    [Fact]
    public void ReleasesFollowSafeOutputsAfter500msAndHardwareFaultDropsAll()
    {
        Main main = Controller.Load();
        Cycle(main, 0);
        Cycle(main, 10, reset: true);
        Assert.Equal(new[] { true, true, true }, SafeOutputs());
        // The safe outputs turned on at 10, so at 509 only 499 ms have passed; at 510 the full 500
        // ms are reached and the releases follow.
        Cycle(main, 509);
        Assert.Equal(new[] { false, false, false }, Releases());
        Cycle(main, 510);
        Assert.Equal(new[] { true, true, true }, Releases());
        Cycle(main, 520, hwOk: false);
        Assert.Equal(new[] { false, false, false }, SafeOutputs());
        Assert.Equal(new[] { false, false, false }, Releases());
    }

    [Fact]
    public void RefeedNotOpeningSetsEdmErrorThatOnlyResetsWithMachineOff()
    {
        Main main = Controller.Load();
        Cycle(main, 0);
        Cycle(main, 10, reset: true);
        Cycle(main, 260, refeed: true);
        Assert.False(Main.gbSPLCInEDMError);
        // The EDM error needs the time since the output changed to exceed the monitoring time, so
        // 260 is still inside it and 261 is not.
        Cycle(main, 261, refeed: true);
        Assert.True(Main.gbSPLCInEDMError);
        Assert.Equal(new[] { false, true, true }, SafeOutputs());
        Cycle(main, 270, resetEdm: true);
        Assert.True(Main.gbSPLCInEDMError);
        // Reset is low at 280 so that setting it at 290 gives a rising edge.
        Cycle(main, 280, machineOn: false);
        Cycle(main, 290, machineOn: false, resetEdm: true);
        Assert.False(Main.gbSPLCInEDMError);
    }
}
