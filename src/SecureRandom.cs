using System;

namespace AstroMatchLite
{
    /// <summary>
    /// Questa classe emula il suo parente Random.
    /// Di base la classe crea due generatori (due istanze di Random), uno "genitore" e 
    /// uno "reale". La semenza dell'istanza reale viene definita dalla somma di 5 numeri
    /// primi scelti a caso nell'array dal genitore.
    /// La sequenza random viene affidata all'istanza reale.
    /// </summary>
    public class SecureRandom
    {
        System.Random generatoreVero;
        System.Random generatoreIniziale;

        /// <summary>
        /// Seed pool; five entries are summed per instance, so the seed stays far below
        /// int.MaxValue (five times 1100977 is about 5.5 million).
        /// </summary>
        int[] primi = {
5,7,11,23,47,59,83,107,167,179,227,263,347,359,383,467,479,503,563,587,719,839,863,887,983,1019,1187,1283,1307,1319,1367,1439,1487,1523,1619,1823,1907,2027,2039,
2063,2099,2207,2447,2459,2579,2819,2879,2903,30593,19333,16141,15683,81463,28229,31907,19609,35617,82073,44293,43331,34061,89689,162143,134513,173359,31397,404597,212701,188029,542603,
265621,461717,155921,544279,404851,927869,1100977,360653,604073};

                
        /// <summary>
        /// Builds a throwaway time-seeded Random only to choose the seed of the Random that serves
        /// every later call.
        /// </summary>
        public SecureRandom()
        {
            generatoreIniziale = new System.Random();
            int[] idxs = new int[5];
            // Any element can be picked; indexes may repeat, so one prime can count more than
            // once.
            for (int ii = 0; ii < 5; ++ii)
                idxs[ii] = generatoreIniziale.Next(primi.Length);
            // Example: indexes 0,1,2,3,4 give 5+7+11+23+47 = 93 as the seed.
            int semenza = primi[idxs[0]] + primi[idxs[1]] + primi[idxs[2]] + primi[idxs[3]] + primi[idxs[4]];
            generatoreVero = new System.Random(semenza);
            // The first generator is dropped here; later calls only use generatoreVero.
            generatoreIniziale = null;
        }
                  
        
        // Sommario:
        //     Restituisce un numero intero non negativo casuale.
        //
        // Restituisce:
        //     Intero non negativo a 32 bit maggiore o uguale a zero e minore del numero massimo
        //     consentito.
        public int Next()
        {
            return generatoreVero.Next();
        }
        //
        // Restituisce:
        //     Intero non negativo casuale minore di quello specificato per maxValue.
        //
        // Parametri:
        //   maxValue:
        //     Limite superiore esclusivo del numero random restituito.maxValueÈdeve essere
        //     maggiore o uguale a 0.
        //
        // Eccezioni:
        //   System.ArgumentOutOfRangeException:
        //     maxValue è minore di 0.
        public int Next(int Max)
        {
            return generatoreVero.Next(Max);
        }

        //
        // Restituisce:
        //     Intero maggiore o uguale a minValue e inferiore a maxValue.Se minValue è uguale
        //     a maxValue, viene restituito minValue.
        //
        // Parametri:
        //   minValue:
        //     Limite inferiore del numero random restituito.
        //
        //   maxValue:
        //     Limite superiore del numero random restituito.maxValueÈmaggiore o uguale a minValue.
        //
        // Eccezioni:
        //   System.ArgumentOutOfRangeException:
        //     minValueÈmaggiore di maxValue.
        public int Next(int Min, int Max)
        {
            return generatoreVero.Next(Min, Max);
        }

        //
        // Parametri:
        //   buffer:
        //     La matrice di byte per riempire con numeri casuali. 
        //
        // Eccezioni:
        //   System.ArgumentNullException:
        //     buffer è un null. 
        public void NextBytes(byte[] buffer)
        {
            generatoreVero.NextBytes(buffer);
        }
        //
        // Restituisce:
        //     Numero in virgola mobile a doppia precisione maggiore o uguale a 0.0 e minore
        //     di 1.0.
        public double NextDouble()
        {
            return generatoreVero.NextDouble();
        }

    }
}
