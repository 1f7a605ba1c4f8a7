/*
 * Runs one cycle of safety logic: four safe inputs gate an emergency stop block, and its result,
 * together with a hardware-OK input and a machine-on request from the standard PLC side, drives
 * three delayed-release blocks. The turntable release goes through an external device monitoring
 * block using feedback from the standard side, while the two valve releases go straight to safe
 * outputs. State and diagnostic results are reported back to the standard PLC.
 */
using ReleaseDelayed;
using SF_EDM_V1_00;
using SF_EmergencyStop_V1_00;

public class Main
{
    /// <summary>
    /// Each block instance has its inputs assigned, is then called, and has its outputs read
    /// afterwards, so values set after a call only take effect on the next cycle.
    /// </summary>
    public void __Main()
    {
        this.SF_Safety.Activate = Main.__CONST_BOOL_1;
        // The AND makes the input true only while all four contacts are true; for example,
        // gbSInDoorLeft false alone makes S_EStopIn false.
        this.SF_Safety.S_EStopIn = Main.gbSInEStopPanel & Main.gbSInDoorLeft & Main.gbSInDoorRight & Main.gbSInRoofTop;
        this.SF_Safety.Reset = Main.gbSPLCOuResetSafety;
        this.SF_Safety.__SF_EmergencyStop_V1_00();
        // The field and the output are written here, before the three release blocks below read
        // bS_SAFETY_OK. Moving this later would feed them the previous cycle's value.
        this.bS_SAFETY_OK = this.SF_Safety.S_EStopOut;
        // This gives the standard PLC side a copy of the safety result.
        Main.gbSPLCInSafetyOk = this.bS_SAFETY_OK;
        this.ReleaseDelayed_STO.bSInHwOk = Main.gbSInSM2Ok;
        this.ReleaseDelayed_STO.bSInSafeCtrl = this.bS_SAFETY_OK;
        this.ReleaseDelayed_STO.bInMachineOn = Main.gbSPLCOuMachineOn;
        this.ReleaseDelayed_STO.__ReleaseDelayed();
        // Only the standard release flag is written out here; the safe output bSOuSafeOut feeds
        // SF_EDM_STO below instead of a hardware output.
        Main.gbOuReleaseEnableTurntable = this.ReleaseDelayed_STO.bOuRelease;
        this.SF_EDM_STO.Activate = Main.__CONST_BOOL_1;
        this.SF_EDM_STO.S_OutControl = this.ReleaseDelayed_STO.bSOuSafeOut;
        // Both feedback channels read the same input, so S_EDM1 and S_EDM2 always carry equal
        // values.
        this.SF_EDM_STO.S_EDM1 = Main.gbSPLCOuRefeedSTO;
        this.SF_EDM_STO.S_EDM2 = Main.gbSPLCOuRefeedSTO;
        this.SF_EDM_STO.MonitoringTime = Main.__CONST_TIME_250;
        // S_StartReset is the constant true rather than a live input.
        this.SF_EDM_STO.S_StartReset = Main.__CONST_SAFEBOOL_1;
        this.SF_EDM_STO.Reset = Main.gbSPLCOuResetEDMError;
        this.SF_EDM_STO.__SF_EDM_V1_00();
        Main.gbSOuEnableTurntable = this.SF_EDM_STO.S_EDM_Out;
        Main.gbSPLCInEDMError = this.SF_EDM_STO.Error;
        // The valve blocks get the same three inputs as the STO block and differ only in their own
        // instance state, and their safe outputs are not routed through an EDM block.
        this.ReleaseDelayed_ValveIn.bSInHwOk = Main.gbSInSM2Ok;
        this.ReleaseDelayed_ValveIn.bSInSafeCtrl = this.bS_SAFETY_OK;
        this.ReleaseDelayed_ValveIn.bInMachineOn = Main.gbSPLCOuMachineOn;
        this.ReleaseDelayed_ValveIn.__ReleaseDelayed();
        Main.gbOuReleaseOpenValveIn = this.ReleaseDelayed_ValveIn.bOuRelease;
        Main.gbSOuOpenValveIn = this.ReleaseDelayed_ValveIn.bSOuSafeOut;
        this.ReleaseDelayed_ValveOu.bSInHwOk = Main.gbSInSM2Ok;
        this.ReleaseDelayed_ValveOu.bSInSafeCtrl = this.bS_SAFETY_OK;
        this.ReleaseDelayed_ValveOu.bInMachineOn = Main.gbSPLCOuMachineOn;
        this.ReleaseDelayed_ValveOu.__ReleaseDelayed();
        Main.gbOuReleaseCloseValveOu = this.ReleaseDelayed_ValveOu.bOuRelease;
        Main.gbSOuCloseValveOu = this.ReleaseDelayed_ValveOu.bSOuSafeOut;
    }

    [__FieldAttribute(FieldType.System, 0, 0, 0, false)]
    public static int __timer;

    [__FieldAttribute(FieldType.System, 0, 0, 0, false)]
    public static int __error;

    [__FieldAttribute(FieldType.Output, 0, 20, 3, false)]
    public static bool gbOuReleaseCloseValveOu;

    [__FieldAttribute(FieldType.Output, 0, 20, 1, false)]
    public static bool gbOuReleaseEnableTurntable;

    [__FieldAttribute(FieldType.Output, 0, 20, 2, false)]
    public static bool gbOuReleaseOpenValveIn;

    [__FieldAttribute(FieldType.SafeInput, 0, 17, 2, false)]
    public static bool gbSInDoorLeft;

    [__FieldAttribute(FieldType.SafeInput, 0, 17, 3, false)]
    public static bool gbSInDoorRight;

    [__FieldAttribute(FieldType.SafeInput, 0, 17, 1, false)]
    public static bool gbSInEStopPanel;

    [__FieldAttribute(FieldType.SafeInput, 0, 17, 4, false)]
    public static bool gbSInRoofTop;

    [__FieldAttribute(FieldType.SafeInput, 0, 24, 1, false)]
    public static bool gbSInSM2Ok;

    [__FieldAttribute(FieldType.SafeOutput, 0, 14, 3, false)]
    public static bool gbSOuCloseValveOu;

    [__FieldAttribute(FieldType.SafeOutput, 0, 14, 1, false)]
    public static bool gbSOuEnableTurntable;

    [__FieldAttribute(FieldType.SafeOutput, 0, 14, 2, false)]
    public static bool gbSOuOpenValveIn;

    [__FieldAttribute(FieldType.Output, 0, 0, 2, false)]
    public static bool gbSPLCInEDMError;

    [__FieldAttribute(FieldType.Output, 0, 0, 1, false)]
    public static bool gbSPLCInSafetyOk;

    [__FieldAttribute(FieldType.Input, 0, 0, 3, false)]
    public static bool gbSPLCOuMachineOn;

    [__FieldAttribute(FieldType.Input, 0, 0, 4, false)]
    public static bool gbSPLCOuRefeedSTO;

    [__FieldAttribute(FieldType.Input, 0, 0, 2, false)]
    public static bool gbSPLCOuResetEDMError;

    [__FieldAttribute(FieldType.Input, 0, 0, 1, false)]
    public static bool gbSPLCOuResetSafety;

    /// <summary>
    /// Holds this cycle's emergency stop result, shared by all three release blocks.
    /// </summary>
    [__FieldAttribute(FieldType.Variable, 0, 0, 0, false)]
    public bool bS_SAFETY_OK;

    /// <summary>
    /// Three separate instances are used, so each release keeps its own state between cycles even
    /// though all are fed alike.
    /// </summary>
    public ReleaseDelayed.ReleaseDelayed ReleaseDelayed_STO;

    public ReleaseDelayed.ReleaseDelayed ReleaseDelayed_ValveIn;

    public ReleaseDelayed.ReleaseDelayed ReleaseDelayed_ValveOu;

    public SF_EDM_V1_00.SF_EDM_V1_00 SF_EDM_STO;

    public SF_EmergencyStop_V1_00.SF_EmergencyStop_V1_00 SF_Safety;

    [__FieldAttribute(FieldType.Constant, 0, 0, 0, false)]
    public static bool __CONST_BOOL_0;

    [__FieldAttribute(FieldType.Constant, 1, 0, 0, false)]
    public static bool __CONST_BOOL_1;

    [__FieldAttribute(FieldType.Constant, 0, 0, 0, false)]
    public static bool __CONST_SAFEBOOL_0;

    [__FieldAttribute(FieldType.Constant, 1, 0, 0, false)]
    public static bool __CONST_SAFEBOOL_1;

    /// <summary>
    /// Used only as SF_EDM_STO's MonitoringTime; the attribute's second argument matches the number
    /// in its name.
    /// </summary>
    [__FieldAttribute(FieldType.Constant, 250, 0, 0, false)]
    public static int __CONST_TIME_250;
}
