//plays a sound with a param and returns its length
public delegate float PlaySound(int param);
