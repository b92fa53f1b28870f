// Stand-in for EZ GUI's input delegate type (UIButton.AddInputDelegate).
public delegate void EZInputDelegate(ref POINTER_INFO ptr);
