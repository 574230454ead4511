/*
 * Holds one patch as public fields: a name, per-channel level and pan arrays, three F1 to F3
 * groups, effect and dry settings, modulation, dynamics and a card group. The constructor gives
 * every field a Constants default or zero. DumpFrom copies another patch into this one. DumpFromCh
 * and DumpFromEf each copy only one part of it. None of these methods replaces the channel arrays
 * created by the constructor.
 */
namespace RenmeTec
{
    class TkPatch
    {
        /// <summary>
        /// Empty after construction and changed only by SetName or DumpFrom.
        /// </summary>
        public string      Name;
        /// <summary>
        /// Allocated once in the constructor with Constants.MAX_CHANEL entries. DumpFrom writes
        /// into this array instead of replacing it, so a patch never shares its channel arrays with
        /// another patch.
        /// </summary>
        public byte []     IN_Level;
        public byte []     IN_Pano;
        /// <summary>
        /// Rate and delay fields are ushort, so unlike the byte settings they can hold values from
        /// 0 up to 65535.
        /// </summary>
        public ushort      F1_Rate;
        public byte        F1_Onde;
        public ushort      F1_Delay;
        public byte        F1_Ampl;
        public byte        F1_Level;
        public byte        F1_Pano;
        public ushort      F2_Rate;
        public byte        F2_Onde;
        public ushort      F2_Delay;
        public byte        F2_Ampl;
        public byte        F2_Level;
        public byte        F2_Pano;
        public byte        F2_Flanag;
        public ushort      F3_Rate;
        public byte        F3_Onde;
        public ushort      F3_Delay;
        public byte        F3_Ampl;
        public byte        F3_Level;
        public byte        F3_Pano;
        public byte        Effect_Level;
        public byte        Effect_Pano;
        public byte        Dry_Level;
        public byte        Dry_Pano;
        public ushort      Modul_Rate;
        public byte        Modul_Level;
        public byte        Dyn_Mode;
        public byte        Dyn_Level;
        public byte        Dyn_Src;
        public ushort      Card_Delay;
        public byte        Card_Back;
        public byte        Card_Head;
        public byte        Card_Modul;
        public byte        Card_Onde;
        public ushort      Card_Rate;
        public byte        Card_Level;
        public byte        Card_Pano;
        public byte        TypeCard;
        public byte        Card_FLT;
        public byte        Card_MUX;

        public TkPatch()
        {
            Name         = "";

            // Both arrays get exactly Constants.MAX_CHANEL entries, and the copy loop in DumpFrom
            // depends on that length.
            IN_Level     = new byte[Constants.MAX_CHANEL];
            IN_Pano      = new byte[Constants.MAX_CHANEL];
            // Every input channel starts at the same level and pan. It does not take the effect
            // default.
            for (int i=0; i<Constants.MAX_CHANEL; i++)
            {
                IN_Level[i]  = Constants.DEF_LEVEL;
                IN_Pano[i]   = Constants.DEF_PANO;
            }
                       
            F1_Rate      = Constants.DEF_RATE;
            F1_Onde      = Constants.DEF_ONDE;
            F1_Delay     = Constants.DEF_DELAY;
            F1_Ampl      = Constants.DEF_AMPL;
            // The three effect groups start at DEF_LEVEL_EFF, while the input channels and the dry
            // path use DEF_LEVEL.
            F1_Level     = Constants.DEF_LEVEL_EFF;
            F1_Pano      = Constants.DEF_PANO;

            F2_Rate      = Constants.DEF_RATE;
            F2_Onde      = Constants.DEF_ONDE;
            F2_Delay     = Constants.DEF_DELAY;
            F2_Ampl      = Constants.DEF_AMPL;
            F2_Level     = Constants.DEF_LEVEL_EFF;
            F2_Pano      = Constants.DEF_PANO;
            // Only the F2 group has this setting, and it starts at zero.
            F2_Flanag    = 0;

            F3_Rate      = Constants.DEF_RATE;
            F3_Onde      = Constants.DEF_ONDE;
            F3_Delay     = Constants.DEF_DELAY;
            F3_Ampl      = Constants.DEF_AMPL;
            F3_Level     = Constants.DEF_LEVEL_EFF;
            F3_Pano      = Constants.DEF_PANO;

            Effect_Level = Constants.DEF_LEVEL_EFF;
            Effect_Pano  = Constants.DEF_PANO;

            Dry_Level    = Constants.DEF_LEVEL;
            Dry_Pano     = Constants.DEF_PANO;

            Modul_Rate   = Constants.DEF_RATE;
            Modul_Level  = 0;

            Dyn_Mode     = 0;
            Dyn_Level    = 0;
            Dyn_Src      = 0;

            // The card group reuses the same delay, waveform, rate, level and pan defaults as the
            // F1 to F3 groups. Its switch-like fields start at zero.
            Card_Delay    = Constants.DEF_DELAY;
            Card_Back     = 0;
            Card_Head     = 0;
            Card_Modul    = 0;
            Card_Onde     = Constants.DEF_ONDE;
            Card_Rate     = Constants.DEF_RATE;
            Card_Level    = Constants.DEF_LEVEL_EFF;
            Card_Pano     = Constants.DEF_PANO;
            Card_FLT      = 0;
            Card_MUX      = 0;

            // Starts at zero. It is copied along with the card fields by DumpFrom and DumpFromEf.
            TypeCard      = 0;
      }
                   
      /// <summary>
      /// Assigns the given string directly with no check, so a null argument leaves Name null.
      /// </summary>
      public void SetName(string _Name)
      {
          Name = _Name;
      }
      
      /// <summary>
      /// Copies every field of Src into this patch. Src must not be null, and each of its arrays
      /// needs at least Constants.MAX_CHANEL entries or the loop throws. Name is copied by
      /// reference, which is harmless because strings cannot change.
      /// </summary>
      public void DumpFrom (TkPatch Src)
      {

            // Copies element by element into this patch's own arrays, so later changes to Src's
            // arrays do not show up here.
            for (int i=0; i<Constants.MAX_CHANEL; i++)
            {
                IN_Level[i]  = Src.IN_Level[i];
                IN_Pano[i]   = Src.IN_Pano[i];
            }
      
            Name         = Src.Name;
                        
            F1_Rate      = Src.F1_Rate      ;
            F1_Onde      = Src.F1_Onde      ;
            F1_Delay     = Src.F1_Delay     ;
            F1_Ampl      = Src.F1_Ampl      ;
            F1_Level     = Src.F1_Level     ;
            F1_Pano      = Src.F1_Pano      ;

            F2_Rate      = Src.F2_Rate      ;
            F2_Onde      = Src.F2_Onde      ;
            F2_Delay     = Src.F2_Delay     ;
            F2_Ampl      = Src.F2_Ampl      ;
            F2_Level     = Src.F2_Level     ;
            F2_Pano      = Src.F2_Pano      ;
            F2_Flanag    = Src.F2_Flanag    ;

            F3_Rate      = Src.F3_Rate      ;
            F3_Onde      = Src.F3_Onde      ;
            F3_Delay     = Src.F3_Delay     ;
            F3_Ampl      = Src.F3_Ampl      ;
            F3_Level     = Src.F3_Level     ;
            F3_Pano      = Src.F3_Pano      ;

            Effect_Level = Src.Effect_Level ;
            Effect_Pano  = Src.Effect_Pano  ;

            Dry_Level    = Src.Dry_Level    ;
            Dry_Pano     = Src.Dry_Pano     ;

            Modul_Rate   = Src.Modul_Rate   ;
            Modul_Level  = Src.Modul_Level  ;

            Dyn_Mode     = Src.Dyn_Mode     ;
            Dyn_Level    = Src.Dyn_Level    ;
            Dyn_Src      = Src.Dyn_Src      ;

            Card_Delay    = Src.Card_Delay    ;
            Card_Back     = Src.Card_Back     ;
            Card_Head     = Src.Card_Head     ;
            Card_Modul    = Src.Card_Modul    ;
            Card_Onde     = Src.Card_Onde     ;
            Card_Rate     = Src.Card_Rate     ;
            Card_Level    = Src.Card_Level    ;
            Card_Pano     = Src.Card_Pano     ;
            Card_FLT      = Src.Card_FLT      ;
            Card_MUX      = Src.Card_MUX      ;

            TypeCard      = Src.TypeCard      ;
      }

    /// <summary>
    /// Copies only the F1 to F3 groups, the effect and dry settings, modulation and dynamics. Name,
    /// the channel arrays, the card fields and TypeCard stay as they were.
    /// </summary>
    public void DumpFromCh(TkPatch Src)
    {
        F1_Rate       = Src.F1_Rate;
        F1_Onde       = Src.F1_Onde;
        F1_Delay      = Src.F1_Delay;
        F1_Ampl       = Src.F1_Ampl;
        F1_Level      = Src.F1_Level;
        F1_Pano       = Src.F1_Pano;

        F2_Rate       = Src.F2_Rate;
        F2_Onde       = Src.F2_Onde;
        F2_Delay      = Src.F2_Delay;
        F2_Ampl       = Src.F2_Ampl;
        F2_Level      = Src.F2_Level;
        F2_Pano       = Src.F2_Pano;
        F2_Flanag     = Src.F2_Flanag;

        F3_Rate       = Src.F3_Rate;
        F3_Onde       = Src.F3_Onde;
        F3_Delay      = Src.F3_Delay;
        F3_Ampl       = Src.F3_Ampl;
        F3_Level      = Src.F3_Level;
        F3_Pano       = Src.F3_Pano;

        Effect_Level  = Src.Effect_Level;
        Effect_Pano   = Src.Effect_Pano;

        Dry_Level     = Src.Dry_Level;
        Dry_Pano      = Src.Dry_Pano;

        Modul_Rate    = Src.Modul_Rate;
        Modul_Level   = Src.Modul_Level;

        Dyn_Mode      = Src.Dyn_Mode;
        Dyn_Level     = Src.Dyn_Level;
        Dyn_Src       = Src.Dyn_Src;
    }

    /// <summary>
    /// Copies only the card fields and TypeCard. Calling DumpFromCh and then this method with the
    /// same Src gives the same result as DumpFrom, except that Name and the channel arrays are left
    /// unchanged.
    /// </summary>
    public void DumpFromEf(TkPatch Src)
    {
        Card_Delay    = Src.Card_Delay;
        Card_Back     = Src.Card_Back;
        Card_Head     = Src.Card_Head;
        Card_Modul    = Src.Card_Modul;
        Card_Onde     = Src.Card_Onde;
        Card_Rate     = Src.Card_Rate;
        Card_Level    = Src.Card_Level;
        Card_Pano     = Src.Card_Pano;
        Card_FLT      = Src.Card_FLT;
        Card_MUX      = Src.Card_MUX;

        TypeCard      = Src.TypeCard;
    }
}
}
