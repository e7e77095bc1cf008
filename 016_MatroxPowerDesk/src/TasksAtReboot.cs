namespace Matrox.PowerDesk
{
}
