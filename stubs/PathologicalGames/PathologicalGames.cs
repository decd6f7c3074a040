// Stand-in for the PathologicalGames namespace: the scripts import it and call nothing in it.
namespace PathologicalGames
{
    static class Imported { }
}
