// Stand-in for the controller library's PLCopen external device monitoring block, with the
// members Main uses. Time is the controller clock Main.__timer in ms.
namespace SF_EDM_V1_00
{
    public class SF_EDM_V1_00
    {
        public bool Activate;
        public bool S_OutControl;
        public bool S_EDM1;
        public bool S_EDM2;
        public int MonitoringTime;
        public bool S_StartReset;
        public bool Reset;
        public bool S_EDM_Out;
        public bool Error;
        private bool ResetBefore;
        // Set by S_StartReset or a reset edge.
        private bool Started;
        // When S_EDM_Out last changed.
        private int Changed;

        public void __SF_EDM_V1_00()
        {
            bool resetEdge = this.Reset && !this.ResetBefore;
            this.ResetBefore = this.Reset;
            if (!this.Activate)
                this.S_EDM_Out = this.Error = this.Started = false;
            else if (this.Error)
                // Cleared by a reset with the output off and both contacts closed.
                this.Error = !(resetEdge && !this.S_OutControl && this.S_EDM1 && this.S_EDM2);
            else
            {
                this.Started |= this.S_StartReset || resetEdge;
                bool on = this.Started && this.S_OutControl;
                if (on != this.S_EDM_Out)
                    this.Changed = Main.__timer;
                // Once the monitoring time is up, the contacts must read the opposite of the output.
                this.Error = (this.S_EDM1 == on || this.S_EDM2 == on) && Main.__timer - this.Changed > this.MonitoringTime;
                this.S_EDM_Out = on && !this.Error;
                if (this.Error)
                    this.Changed = Main.__timer;
            }
        }
    }
}
