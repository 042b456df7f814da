/*
 * Holds only static read-only numeric tables and scalars with no methods; every value is set once
 * at type initialization and shared by all readers.
 */
namespace AstroModuleLibrary
{
  internal class ELP2000
  {
    /// <summary>
    /// Fifteen coefficients, the first equal to g_ZETA[0]. readonly fixes only the array reference:
    /// elements stay writable, and any write would change the value for every reader.
    /// </summary>
    internal static readonly double[] g_W = new double[]
    {
      3.810344430588308,
      1.4547885323225087,
      2.1824391972168398,
      8399.684731773914,
      70.99330481835962,
      -33.78142635662592,
      -2.8547283984772807E-05,
      -0.00018557504160038375,
      3.084481601955089E-05,
      3.201709550047375E-08,
      -2.1839401892941265E-07,
      3.6967043184602116E-08,
      -1.5363745554361197E-10,
      1.0327016221314225E-09,
      -1.738541860458796E-10
    };
    /// <summary>
    /// Five coefficients whose first two repeat row 2 of g_P.
    /// </summary>
    internal static readonly double[] g_EARTH = new double[]
    {
      1.753470343150658,
      628.3075849621554,
      -9.793236358412627E-08,
      4.363323129985824E-11,
      7.272205216643039E-13
    };
    /// <summary>
    /// Five coefficients; the last is zero.
    /// </summary>
    internal static readonly double[] g_PERI = new double[]
    {
      1.796595523358783,
      0.0056297936673156855,
      2.5826024792704977E-06,
      -6.690428799311597E-10,
      0.0
    };
    /// <summary>
    /// Eight rows of two values, read as g_P[row, 0] and g_P[row, 1]; row 2 repeats the first two
    /// entries of g_EARTH.
    /// </summary>
    internal static readonly double[,] g_P = new double[,]
    {
      {
        4.4026088424029615,
        2608.7903141574106
      },
      {
        3.1761466969075944,
        1021.3285546211089
      },
      {
        1.753470343150658,
        628.3075849621554
      },
      {
        6.203480913399945,
        334.06124314922965
      },
      {
        0.5995464973886735,
        52.96909650947205
      },
      {
        0.8740167565184808,
        21.329909543800007
      },
      {
        5.481293871604991,
        7.4781598567143535
      },
      {
        5.311886286783467,
        3.813303563758456
      }
    };
    /// <summary>
    /// Five independent scalar constants, read directly by name rather than through an array.
    /// </summary>
    internal static readonly double g_DELNU = 3.209356158623529E-10;
    internal static readonly double g_DELE = 8.673316755049599E-08;
    internal static readonly double g_DELG = -3.910507151829517E-07;
    internal static readonly double g_DELNP = -3.707809503452549E-11;
    internal static readonly double g_DELEP = -6.243915399009713E-07;
    /// <summary>
    /// The first value repeats g_W[0]; the second is close to, but not equal to, g_W[3].
    /// </summary>
    internal static readonly double[] g_ZETA = new double[]
    {
      3.810344430588308,
      8399.709113522267
    };
    internal static readonly double AM = 0.074801329518;
    internal static readonly double DTASM = 0.02292188611773368;
  }
}
