//a call with no parameters, run after a window swap or by a scene bound
public delegate void noParameters();
