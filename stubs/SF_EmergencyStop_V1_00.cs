// Stand-in for the controller library's PLCopen emergency stop block, with the members Main uses.
namespace SF_EmergencyStop_V1_00
{
    public class SF_EmergencyStop_V1_00
    {
        public bool Activate;
        public bool S_EStopIn;
        public bool Reset;
        public bool S_EStopOut;

        // Reset of the previous cycle: only its rising edge releases.
        private bool ResetBefore;

        public void __SF_EmergencyStop_V1_00()
        {
            if (!this.Activate || !this.S_EStopIn)
                this.S_EStopOut = false;
            else if (this.Reset && !this.ResetBefore)
                this.S_EStopOut = true;
            this.ResetBefore = this.Reset;
        }
    }
}
