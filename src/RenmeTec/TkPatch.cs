namespace RenmeTec
{
    class TkPatch
    {
        public string      Name;
        public byte []     IN_Level;
        public byte []     IN_Pano;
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

            IN_Level     = new byte[8];
            IN_Pano      = new byte[8];
            for (int i=0; i<8; i++)
            {
                IN_Level[i]  = 23;
                IN_Pano[i]   = 16;
            }
                       
            F1_Rate      = 0;
            F1_Onde      = 0;
            F1_Delay     = (100);
            F1_Ampl      = 0;
            F1_Level     = 0;
            F1_Pano      = 16;

            F2_Rate      = 0;
            F2_Onde      = 0;
            F2_Delay     = (100);
            F2_Ampl      = 0;
            F2_Level     = 0;
            F2_Pano      = 16;
            F2_Flanag    = 0;

            F3_Rate      = 0;
            F3_Onde      = 0;
            F3_Delay     = (100);
            F3_Ampl      = 0;
            F3_Level     = 0;
            F3_Pano      = 16;

            Effect_Level = 0;
            Effect_Pano  = 16;

            Dry_Level    = 23;
            Dry_Pano     = 16;

            Modul_Rate   = 0;
            Modul_Level  = 0;

            Dyn_Mode     = 0;
            Dyn_Level    = 0;
            Dyn_Src      = 0;

            Card_Delay    = (100);
            Card_Back     = 0;
            Card_Head     = 0;
            Card_Modul    = 0;
            Card_Onde     = 0;
            Card_Rate     = 0;
            Card_Level    = 0;
            Card_Pano     = 16;
            Card_FLT      = 0;
            Card_MUX      = 0;

            TypeCard      = 0;
      }
                   
      public void SetName(string _Name)
      {
          Name = _Name;
      }
      
      public void DumpFrom (TkPatch Src)
      {

            for (int i=0; i<8; i++)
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
