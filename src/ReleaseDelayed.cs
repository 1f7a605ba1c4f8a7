namespace ReleaseDelayed
{
    public class ReleaseDelayed
    {
        /// <summary>
        /// This runs once per cycle. The safe output follows the inputs at once, the release
        /// only after the safe output has been on for 500 ms.
        /// </summary>
        public void __ReleaseDelayed()
        {
            bool on = this.bSInHwOk & this.bSInSafeCtrl & this.bInMachineOn;
            if (on && !this.bSOuSafeOut)
                this.tSafeOutOn = Main.__timer;
            this.bSOuSafeOut = on;
            this.bOuRelease = on && Main.__timer - this.tSafeOutOn >= ReleaseDelayed.__CONST_TIME_500;
        }

        public bool bSInHwOk;

        public bool bSInSafeCtrl;

        public bool bInMachineOn;

        public bool bSOuSafeOut;

        public bool bOuRelease;

        // When bSOuSafeOut last turned on.
        private int tSafeOutOn;

        [__FieldAttribute(FieldType.Constant, 500, 0, 0, false)]
        public static int __CONST_TIME_500;
    }
}
