namespace Matrox.PowerDesk
{   
}
