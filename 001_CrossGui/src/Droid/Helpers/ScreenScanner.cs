using Android.Graphics;
using RenvaLia.Bean;
using System;
using System.Collections.Generic;

namespace RenvaLia.Droid.Helpers
{
    /// <summary>
    /// Looks for a 9-run bar code near the aim point of a luminance frame. Scan lines are turned
    /// into alternating black/white run lengths by a brightness threshold. The instance holds
    /// per-scan state, so one scanner must serve only one thread at a time. StaticScan hands out
    /// pooled instances.
    /// </summary>
    sealed class ScreenScanner
    {
        int WIDTH;// ширина кадра
        int HEIGHT;// высота кадра
        int VerticalCenter;// координаты центра прицела
        int GorizontalCenter;//координата центра прицела
        byte[] ByteArray; // буфер картинки
        short[] BuferCodeLine; // буфер горизонтального кодового массива
        short[] BuferCodeLineR; // буфер горизонтального кодового массива реверсивного.
        int BuferLineSize; // размер массива рассчитанного кода 
        int CurrentDirect; // код направленности сканирования
        /// <summary>
        /// Shared by all scanners and replaced by SetPlayersList. null disables the player filter.
        /// </summary>
        static RenvaLia.SocketPaskages.PlayerPack[] Players; // массив игроков, чтобы игнорировать средние ributton не соовтествующие бар-кодам игроков
        static List<ScreenScanner> scannersPol;
        static readonly object polLock = new object();
        readonly int DEV = 3;// отклонение от схемы сканирования
        int Deviation = 10;// расчетное отклонение
        readonly float SizeDeviation = 0.35f; // отклонение размеров отверстий кода в долях
        int ColorBorder = 150;// порог по цвету, все меньше - черное, все больше - белое
        readonly int BiteDiferent = 3;// размер одного бита черного в битах белого
        int MinBarSize = 3;// минимальный размер отверстия
        readonly int BarCodeSize = 9;// размер бар кода
        bool firstIsBlack = true;// определяет с какого цвета начинается сканирование 1-черное, 0- белое
        readonly int COEF = 1000; // коэффициент приведения при сканировании под углом
        readonly int BrightClearance = 20; // минимальная разница яркостей
        int lastSize = 0;
        /// <summary>
        /// Set inside polLock, but cleared outside it.
        /// </summary>
        public volatile bool isBusy = false;
        public ScreenScanner()
        {
            WIDTH = 0;
            HEIGHT = 0;

        }
        /// <summary>
        /// static функция запроса на сканирование. В случае если "сканера изображений" 
        /// все заняты - создает новый.
        /// </summary>
        /// <param name="frame">картинка</param>
        /// <param name="width">ширина</param>
        /// <param name="height">высота</param>
        /// <param name="accuracy">точность</param>
        /// <returns></returns>
        public static ShotResult StaticScan(byte[] frame, int width, int height, int accuracy)
        {
            // A null frame counts as no hit.
            if (frame == null)
                return new ShotResult(0, 0);
            ScreenScanner newScanner = null;
            lock (polLock) // сканер из пула берет только один поток
            {
                if (scannersPol == null)
                {
                    scannersPol = new List<ScreenScanner>();
                }
                // The first idle scanner is reused. The pool only grows, up to the peak number of
                // concurrent scans.
                foreach (var i in scannersPol)
                {
                    if (!i.isBusy)
                    {
                        newScanner = i;
                        break;
                    }
                }
                if (newScanner == null)
                {
                    newScanner = new ScreenScanner();
                    scannersPol.Add(newScanner);
                }
                newScanner.isBusy = true;
            }
            try
            {
                return newScanner.Scan(frame, width, height, accuracy);
            }
            finally
            {
                newScanner.isBusy = false; // и после исключения сканер снова свободен
            }
        }

        /// <summary>
        /// основная функция сканирования, запускается из потока либо сразу.
        /// </summary>
        /// <param name="frame">картинка</param>
        /// <param name="Width">ширина</param>
        /// <param name="Height">высота</param>
        /// <param name="accuracy">точность</param>
        /// <returns></returns>
        public ShotResult Scan(byte[] frame, int Width, int Height, int accuracy)
        {
            if (frame == null || frame.Length == 0)
                return new ShotResult(0, 0);
            isBusy = true;
            bool isCentral = false;
            // accuracy above 3 also becomes the minimum start-run length. For example, accuracy 5
            // ignores start runs shorter than 5 pixels.
            if (accuracy > 3)
            {
                MinBarSize = accuracy;
            }
            else MinBarSize = 3;
            ByteArray = frame;
            // With Height 480 this gives 14, so step is 1 and every scheme sweeps 29 lines.
            Deviation = DEV * Height / 100; // расчитать девиацию от размера высоты кадра.
            setParam(Width, Height, accuracy);// получить размеры и подготовить массивы
            // isCentral is never set here, so only res decides the retries. From the threshold
            // setParam picked, the retries use +20, -20, -60 and +40. For example, 120 becomes
            // 140, 100, 60, then 160.
            int res = getScanResult(); // если бар-код не обнаружен, то повторяем с другой границей цвета.
            if (res == 0 && !isCentral)
            {
                ColorBorder += 20;
                res = getScanResult();
            }
            if (res == 0 && !isCentral)
            {
                ColorBorder -= 40;
                res = getScanResult();
            }
            if (res == 0 && !isCentral)
            {
                ColorBorder -= 40;
                res = getScanResult();
            }
            if (res == 0 && !isCentral)
            {
                ColorBorder += 100;
                res = getScanResult();
            }
            // Drops the frame so the pooled scanner does not keep it alive.
            ByteArray = null;
            
            isBusy = false;
            // Size is 0 when nothing was found. Otherwise it is the width of the last accepted
            // match.
            return new ShotResult(res, res == 0 ? 0 : lastSize, 1, "Target ", null); 

        }


        /// <summary>
        /// инициализация всех необходимых размеров и цветового диапазона кадра
        /// </summary>
        /// <param name="Width"></param>
        /// <param name="Height"></param>
        /// <param name="accuracy"></param>
        /// <returns></returns>
        private bool setParam(int Width, int Height, int accuracy)
        {
            WIDTH = Width;
            HEIGHT = Height;
            getCenter(WIDTH / 2, HEIGHT / 2, accuracy);
            // Uses the possibly shifted start point from getCenter.
            ColorBorder = getBrightFromByteAray(GorizontalCenter, VerticalCenter); // берем центральную точку как начало.
            int Bright;
            int Max = ColorBorder;
            int Min = ColorBorder;
            // Samples every 4 pixels in four directions. With Deviation 14, i runs 1, 5, ... 53.
            // Sampling stops early once contrast exceeds 20.
            for (int i = 1; i < Deviation*4; i+=4)// берем четыре окрестности вокруг центра с шагом 4 пикселя и определяем диапазон
            {
                Bright = getBrightFromByteAray(GorizontalCenter+i, VerticalCenter);
                if (Bright > Max)
                    Max = Bright;
                else if (Bright < Min)
                    Min = Bright;
                Bright = getBrightFromByteAray(GorizontalCenter-i, VerticalCenter);
                if (Bright > Max)
                    Max = Bright;
                else if (Bright < Min)
                    Min = Bright;
                Bright = getBrightFromByteAray(GorizontalCenter, VerticalCenter + i);
                if (Bright > Max)
                    Max = Bright;
                else if (Bright < Min)
                    Min = Bright;
                Bright = getBrightFromByteAray(GorizontalCenter, VerticalCenter-i);
                if (Bright > Max)
                    Max = Bright;
                else if (Bright < Min)
                    Min = Bright;
                if ((Max - Min) > BrightClearance)
                {
                    break;//если уже диапазон велик, то можем дальше не сканировать.
                }
            }
            // For example, Min 40 and Max 200 give a threshold of 120.
            ColorBorder = (Max + Min) / 2;// граница цвета
            // Buffers are reused between scans and only grow. The longer frame side bounds the
            // number of runs in any line.
            if (BuferCodeLine == null || BuferCodeLine.Length < Math.Max(WIDTH, HEIGHT)) BuferCodeLine = new short[Math.Max(WIDTH, HEIGHT)];
            if (BuferCodeLineR == null || BuferCodeLineR.Length < Math.Max(WIDTH, HEIGHT)) BuferCodeLineR = new short[Math.Max(WIDTH, HEIGHT)];
            if ((Max - Min) < 5) return false; // нет камеры или сменился контекст.
            return true;
        }
        /// <summary>
        /// метод определения точки старта сканирования
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="accuracyPers"></param>
        private void getCenter(int x, int y, int accuracyPers)
        {
            GorizontalCenter = x;
            VerticalCenter = y;
            if (accuracyPers == 0) { return; }// центральная точка
            Random random = new Random();
            // This local Deviation hides the field. y/100 is integer division: y 240 with accuracy
            // 5 gives 10, so each shift is in -10..9. Frames with fewer than 100 rows get no
            // shift.
            int Deviation = y / 100 * accuracyPers;
            int horizontalShift = (int)(random.NextDouble()* Deviation*2)- Deviation;// набрасываем случайное число в заданном диапазоне
            int verticalShift = (int)(random.NextDouble() * Deviation * 2) - Deviation;
            GorizontalCenter += horizontalShift;// сдвиг по осям
            VerticalCenter += verticalShift;
        }
        /// <summary>
        /// функция вывода яркости точки в координатах экрана, WIDTH-длина строки кадра
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <returns></returns>
        private int getBrightFromByteAray(int X, int Y)
        {
            try
            {
                // Points outside the frame read as 100 instead of throwing.
                return ByteArray[(Y) * WIDTH + X] & 0x00FF;
            }
            catch (Exception)
            {
                return 100;
            }

        }
        /// <summary>
        /// Основная функция анализа - определяет и запускается со всех точек схемы
        /// </summary>
        /// <returns></returns>
        private int getScanResult() 
        {
            // Slope times COEF. For 640x480 this gives 750, the frame's own diagonal.
            int a = (HEIGHT*COEF) / WIDTH;// контровочная линия для диагоналей
            int barnum=0, barnuminv=0;
            int step = Deviation / 10;
            if (step < 1) step = 1;
            int prebarnum= 0;
            int barnuminvprev=0;
            short[] lineArray;
            int R; // расчетные горн-координаты для вертикалей
            // горизонт
            for (int i = -Deviation; i <= Deviation; i+=step)
            {
                lineArray = getHorisontCodeLine(0, VerticalCenter + i , 0);
                barnum = FindCode(lineArray,GorizontalCenter);
                if (prebarnum!=0 && barnum!= 0)
                { 
                    if (barnum == prebarnum)
                    {
                        CurrentDirect = ShotResult.GORISONT;
                        return barnum;
                    }
                    else prebarnum = barnum;
                }
                else if(barnum!=0)
                    prebarnum = barnum;
                // Must follow the forward FindCode, because ReverseCodeLine can flip firstIsBlack,
                // which the forward pass reads.
                barnuminv = FindCode(ReverseCodeLine(lineArray), GorizontalCenter);
                if (barnuminvprev != 0 && barnuminv != 0)
                {
                    if (barnuminv == barnuminvprev)
                    {
                        CurrentDirect = ShotResult.GORISONT_RETURN;
                        return barnuminv;
                    }
                    else barnuminvprev = barnuminv;
                }
                else if (barnuminv != 0)
                    barnuminvprev = barnuminv;
            }
            // диагональ направо
            a =  HEIGHT*COEF / WIDTH;
            for (int i = -Deviation; i <= Deviation; i+=step)
            {
                lineArray = getHorisontCodeLine(a, 0, i);
                barnum = FindCode(lineArray, GorizontalCenter);
                if (prebarnum != 0 && barnum != 0)
                {
                    if (barnum == prebarnum)
                    {
                        CurrentDirect = ShotResult.DIOGONAL_TOP;
                        return barnum;
                    }
                    else prebarnum = barnum;
                }
                else if (barnum != 0)
                    prebarnum = barnum;
                barnuminv = FindCode(ReverseCodeLine(lineArray), GorizontalCenter);
                if (barnuminvprev != 0 && barnuminv != 0)
                {
                    if (barnuminv == barnuminvprev)
                    {
                        CurrentDirect = ShotResult.DIOGONAL_TOP_RETURN;
                        return barnuminv;
                    }
                    else barnuminvprev = barnuminv;
                }
                else if (barnuminv != 0)
                    barnuminvprev = barnuminv;
            }
            // диагональ налево
            for (int i = -Deviation; i <= Deviation; i+=step)
            {
                // Starts at the bottom row and climbs, mirroring the previous scheme.
                lineArray = getHorisontCodeLine(0 - a, HEIGHT - 1, i);
                barnum = FindCode(lineArray, GorizontalCenter);
                if (prebarnum != 0 && barnum != 0)
                {
                    if (barnum == prebarnum)
                    {
                        CurrentDirect = ShotResult.DIOGONAL_DOWN;
                        return barnum;
                    }
                    else prebarnum = barnum;
                }
                else if (barnum != 0)
                    prebarnum = barnum;
                barnuminv = FindCode(ReverseCodeLine(lineArray), GorizontalCenter);
                if (barnuminvprev != 0 && barnuminv != 0)
                {
                    if (barnuminv == barnuminvprev)
                    {
                        CurrentDirect = ShotResult.DIOGONAL_DOWN_RETURN;
                        return barnuminv;
                    }
                    else barnuminvprev = barnuminv;
                }
                else if (barnuminv != 0)
                    barnuminvprev = barnuminv;
            }
            
            
            a = COEF; // +-45 градусов контровочная линия для диагоналей
            // Shifts the 45-degree lines toward the frame centre. For 640x480, R is 80.
            R = (WIDTH - HEIGHT) / 2;
            // диагонали...
            for (int i = -Deviation; i <= Deviation; i+=step)
            {
                lineArray = getHorisontCodeLine(a, 0, i + R);
                barnum = FindCode(lineArray, VerticalCenter);
                if (prebarnum != 0 && barnum != 0)
                {
                    if (barnum == prebarnum)
                    {
                        CurrentDirect = ShotResult.DIOGONAL_TOP;
                        return barnum;
                    }
                    else prebarnum = barnum;
                }
                else if (barnum != 0)
                    prebarnum = barnum;
                barnuminv = FindCode(ReverseCodeLine(lineArray), VerticalCenter);
                if (barnuminvprev != 0 && barnuminv != 0)
                {
                    if (barnuminv == barnuminvprev)
                    {
                        CurrentDirect = ShotResult.DIOGONAL_TOP_RETURN;
                        return barnuminv;
                    }
                    else barnuminvprev = barnuminv;
                }
                else if (barnuminv != 0)
                    barnuminvprev = barnuminv;
            }

            for (int i = -Deviation; i <= Deviation; i+=step)
            {
                lineArray = getHorisontCodeLine(0-a, HEIGHT-1, i + R);
                barnum = FindCode(lineArray, VerticalCenter);
                if (prebarnum != 0 && barnum != 0)
                {
                    if (barnum == prebarnum)
                    {
                        CurrentDirect = ShotResult.DIOGONAL_DOWN;
                        return barnum;
                    }
                    else prebarnum = barnum;
                }
                else if (barnum != 0)
                    prebarnum = barnum;
                barnuminv = FindCode(ReverseCodeLine(lineArray), VerticalCenter);
                if (barnuminvprev != 0 && barnuminv != 0)
                {
                    if (barnuminv == barnuminvprev)
                    {
                        CurrentDirect = ShotResult.DIOGONAL_DOWN_RETURN;
                        return barnuminv;
                    }
                    else barnuminvprev = barnuminv;
                }
                else if (barnuminv != 0)
                    barnuminvprev = barnuminv;
            }

            // вертикали
            for (int i = -Deviation; i <= Deviation; i+=step)
            {
                lineArray = getVerticalCodeLine(GorizontalCenter + i);
                barnum = FindCode(lineArray, VerticalCenter);
                if (prebarnum != 0 && barnum != 0)
                {
                    if (barnum == prebarnum)
                    {
                        CurrentDirect = ShotResult.VERTICAL;
                        return barnum;
                    }
                    else prebarnum = barnum;
                }
                else if (barnum != 0)
                    prebarnum = barnum;
                barnuminv = FindCode(ReverseCodeLine(lineArray), VerticalCenter);
                if (barnuminvprev != 0 && barnuminv != 0)
                {
                    if (barnuminv == barnuminvprev)
                    {
                        CurrentDirect = ShotResult.VERTICAL_RETURN;
                        return barnuminv;
                    }
                    else barnuminvprev = barnuminv;
                }
                else if (barnuminv != 0)
                    barnuminvprev = barnuminv;
            }
            // 0 means no code was found.
            return 0;
        }
        /// <summary>
        /// горизонтальная схема
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private short[] getHorisontCodeLine (int a, int b, int x) // b-высота линии схемы, а - угол наклона м*1000
        {
            int n = 0;
            
            int F = (b) * COEF;
            int G; // тек Y
            int J; // тен X
            bool isBlack;
            bool wasBlack = isBlackPixel(0, b);
            firstIsBlack = wasBlack;
            BuferCodeLine[n] = 1;
            int i;
            for (i = 1; i < WIDTH-1; i++)
            {
                F = F + a;
                G = F / COEF;
                J = i + x;
                if ((J < 0) || (J > WIDTH - 1)) continue;
                if ((G < 0) || (G > HEIGHT - 1)) continue;
                    isBlack = isBlackPixel(J, G);// если черный
                    if (isBlack == wasBlack) BuferCodeLine[n]++; // если такого же цвета, то инкремент
                    else
                    {
                    n++;
                        BuferCodeLine[n]=1;// если после белого черный или наоборот, то заносим следующую ячейку массива
                }
                wasBlack = isBlack;
            }
            // Number of valid runs. Entries past it are left over from earlier lines.
            BuferLineSize = n + 1;
            return BuferCodeLine;
        }
        /// <summary>
        /// метод вертикального сканирования -заполнение BuferCodeLine
        /// </summary>
        /// <returns></returns>
        private short[] getVerticalCodeLine(int X)
        {
            int n = 0;
            bool isBlack;
            bool wasBlack = isBlackPixel(X, 0);
            firstIsBlack = wasBlack;
            BuferCodeLine[n] = 1;
            for(int i = 1; i < HEIGHT; i++)
            {
                isBlack = isBlackPixel(X, i);
                if (isBlack == wasBlack)
                {
                    BuferCodeLine[n]++;
                }
                else
                {
                    n++;
                    BuferCodeLine[n]=1;
                }
                wasBlack = isBlack;
            }
            BuferLineSize = n + 1;
            return BuferCodeLine;
        }

        /// <summary>
        /// определение, черный ли перед нами пиксель
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <returns></returns>
        private bool isBlackPixel(int X, int Y)
        {
            // A value strictly below ColorBorder counts as black.
            return ((ByteArray[(Y) * WIDTH + X] & 0x00FF) < ColorBorder);
        }
        /// <summary>
        /// Returns the signed code whose pattern lies closest to center, or 0. The first run is the
        /// wide width. Each inner run must be about that width or a third of it, and the ninth run
        /// must be about a third of it.
        /// </summary>
        private int FindCode(short[] codeLine, int center)
        {
            int barCode = 0;
            int gorDiff = GorizontalCenter;
            // порядок инверсии найден - вычисление бар-кода
            bool[] arrayBool;
            int size;
            int BarCDSZ = BarCodeSize - 1;
            // сокращения для ускорения скорости 
            bool isOk;
            int bc;
            // последовательное сравнение рассчитанной длины и длины входящей строки, так называемое "сканирование"
            for (int i = 0; i < BuferLineSize - BarCodeSize; i++)
            {
                    size = codeLine[i];
                    if (size < MinBarSize) continue;
                // Tolerance is 35% of the run. For example, a run of 12 allows 4.
                int Deviation = (int)Math.Round(size * SizeDeviation);
                // The second run only needs to be wide or narrow. Any value other than -1 passes.
                if (isWide(size, codeLine[i + 1], Deviation) != -1) // начало полоски бар-кода
                    {
                        if (isEqualSize(size, codeLine[i + BarCDSZ], false, Deviation)) // длинна конечной полоски бар-кода соответсует длине начальной
                        {
                            // Averages the start run with three times the end run. For example, 12
                            // and 4 give 12.
                            size = (size + codeLine[i + BarCDSZ] * BiteDiferent) / 2; // расчитывает лучший метод определения от начального и конечного параметра
                            arrayBool = new bool[BarCodeSize - 2];
                            isOk = true;
                            for (int j = 1; j < BarCDSZ; j++)
                            {
                                switch (isWide(size, codeLine[i + j], Deviation))
                                {
                                    case 1:
                                        arrayBool[j - 1] = true;
                                        break;
                                    case 0:
                                        arrayBool[j - 1] = false;
                                        break;
                                    case -1:
                                        isOk = false;
                                        j = BarCDSZ;
                                        break;
                                }
                            }
                            bc = BooleansToInt(arrayBool); // получить бар-код
                            // Runs alternate colours, so run i is black exactly when firstIsBlack
                            // equals isEven(i). Patterns that start on white are reported as
                            // negative.
                            if (firstIsBlack != isEven(i)) bc = 0 - bc;
                            if (isOk && isPlayerInGame(bc))
                            // если получен хороший код до конца и он соответствует коду текущего игрока (если это центральная схема)
                            {
                            // preS is the pixel offset where the pattern starts and postS where it
                            // ends. For example, 300 and 380 give width 80, margin 20 and midpoint
                            // 340. The pattern must cover center within that margin, and the
                            // nearest midpoint wins.
                            int preS = ArraySum(codeLine, 0, i - 1); //берем сумму разрывов до начала и после конца bar-code и определяем их четверть от расстояния бар кода.
                            int postS = ArraySum(codeLine, 0, i + BarCDSZ);
                            int barSize = postS - preS; 
                            int diff = barSize / 4;
                            int mid = (barSize / 2) + preS;
                            if ((preS < center + diff) && ((postS > center - diff)) && Math.Abs(mid - center) < gorDiff)
                            {
                                gorDiff = Math.Abs(mid - center);
                                barCode = bc;
                                lastSize = barSize;
                                }
                            }
                        }
                    }
            }
            return barCode;
        }
        // Определить соотношение линий кода
    
        private int isWide(int size1, int size2, int deviation)
        {
            int Gap_W1 = Math.Abs(size1 - size2);
            int Gap_W2 = Math.Abs(size1 - size2* BiteDiferent);
            if ((Gap_W1 < Gap_W2) && (Gap_W1 <= deviation)) return 1;
            else if ((Gap_W2 <= deviation)) return 0; // black bar is wide
            return -1;

        }

        /// <summary>
        /// Определит широту линий кода в попугаях
        /// </summary>
        /// <param name="size1"></param>
        /// <param name="size2"></param>
        /// <param name="isFull"></param>
        /// <returns></returns>
        private bool isEqualSize(int size1, int size2, bool isFull, int deviation)
        {
            if(size2> (size1 - deviation) && (size2<(size1+deviation)) && isFull)
                return true;
            else if ((size2*BiteDiferent) > (size1-deviation) && ((size2 * BiteDiferent) < (size1 + deviation)) && !isFull)  return true;
            return false;
        }

        /// <summary>
        /// определит четность последого элемента
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        private bool isEven(int n)
        {
            return n % 2 == 0;
        }

        /// <summary>
        /// трансформация boolean-кода  в число и проверка на корректность
        /// </summary>
        /// <param name="arr"></param>
        /// <returns></returns>
        private int BooleansToInt(bool[] arr)
        {
            // The first five bits form the code. The last two are parity checks: bits 1,0,1,0,0
            // give 20 with two ones, so bit 6 must be true and bit 7 false, and the result is 21.
            // Results run from 1 to 32, and 0 means rejected.
            bool[] barArray = new bool[arr.Length - 2];
            bool invertOrder = true;
            Array.Copy(arr, 0, barArray, 0, barArray.Length);
            int code = 0;
            foreach (var ii in barArray)
            {
                code = code << 1 | (ii ? 1 : 0);
                if (ii)
                {
                    invertOrder = !invertOrder;
                }
            }
            if (arr[arr.Length - 2] != invertOrder || arr[arr.Length-1] == invertOrder)
                return 0;
                return code + 1;
        }
        /// <summary>
        /// общая сумма 
        /// </summary>
        /// <param name="arrayList"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private int ArraySum(short[] arrayList, int start, int end)
        {
            int sum = 0;
            for (int i = start; i <= end; i++)
            {
                sum += arrayList[i];
            }
            return sum;
        }
        /// <summary>
        /// определение реверсивной схемы для заданной линии
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private short[] ReverseCodeLine(short[] line)
        {
            // Mirrors the valid runs into the second buffer. With an even run count the last run
            // has the opposite colour to the first, so firstIsBlack flips.
            int temp = BuferLineSize - 1;
            for(int i = 0; i < BuferLineSize; i++)
            {
                BuferCodeLineR[temp - i] = line[i];
            }
            if (isEven(BuferLineSize)) firstIsBlack = !firstIsBlack;
            return BuferCodeLineR;
        }

        /// <summary>
        /// Stores a snapshot. Later changes to the list are not seen.
        /// </summary>
        public static void SetPlayersList(List<RenvaLia.SocketPaskages.PlayerPack> players)
        {
            if(players!=null)
            Players = players.ToArray();
            else
                Players = null;
        }

        private bool isPlayerInGame(int b)
        {
            // With no list, every code passes. Codes from -26 to -32 also always pass.
            if (Players == null || Players.Length == 0 || b < -25) return true;
            foreach (var i in Players)
            {
                if (i.BarCode == b)
                    return true;
            }
            return false;
        }
    }
}
