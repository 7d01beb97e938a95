/*
 * Switches the game's visible text between Russian (Ru) and Ukrainian (Ua) by writing straight
 * into the static fields of Strings and Shop.ProductsNames. Neither method returns anything or
 * touches Translator's own state, so the effect is global and reaches every reader of those fields
 * from the moment the method runs. Calling one method after the other overwrites the same fields,
 * so the last language applied wins, and a field that neither method assigns keeps whatever it
 * held before. Both methods fill the same groups in the same order: status messages, mode names
 * and descriptions, help texts, labels, and then shop names and descriptions.
 */
namespace RenvaLia.Сonstants
{
    public partial class Translator
    {
        #region RU
        // Перевод на русский
        public void Ru()
        {
            // Every assignment is a plain overwrite with no checks, so calling this method again
            // restores the Russian text. A string that was already read out of Strings keeps its
            // old value, because only the field is replaced.
            Strings.Connecting = "Подключение...";
            Strings.Authorization = "Авторизация...";
            Strings.Authorization_error = "Ошибка авторизации";
            Strings.Connecting_error = "Ошибка подключения";
            // Each game state (created, stopped, restarted, over) has its own field, so a new
            // state needs a new field with an assignment here and in Ua.
            Strings.Game_created = "Игра создана";
            Strings.Game_stoped = "Игра остановлена";
            Strings.Authorization_Ok = "Вы подключились!";
            Strings.You_in_game = "Вы в игре!";
            // Pin_code ends with a colon, unlike the PinCode field set among the labels further
            // down. These are separate fields and both must be kept.
            Strings.Pin_code = "Пин-код:";
            Strings.Enter_pin_code = "Введите пин-код";
            Strings.Wrong_pin_code = "Не правильный пин код!";
            // CTO_ and Terror_ hold the short side names, and CTO_team and Terrorist_team hold the
            // longer team titles. Antiterror, set among the labels below, is a further field that
            // has the same Russian word as CTO_.
            Strings.CTO_ = "Антитеррор";
            Strings.Terror_ = "Террор";
            Strings.CTO_team = "Силы Антитеррора";
            Strings.Terrorist_team = "Террористы";
            // Player class names, one field each, so adding a class means adding a field to
            // Strings and an assignment in both Ru and Ua.
            Strings.Stormtrooper = "Штурмовик";
            Strings.Machine_gunner = "Пулеметчик";
            Strings.Sniper = "Снайпер";
            Strings.Saboteur = "Диверсант";
            Strings.You_left_the_game = "Вы покинули игру";
            Strings.Training_game = "Тренировка";
            Strings.Adding_a_new_target = "Добавление новой мишени";
            Strings.Target_barcode = "Штрихкод мишени:";
            Strings.No_connection_to_server = "Нет подключения к серверу";
            // Weapon names shown to the player. Assault_rifle is shortened with a period in both
            // languages.
            Strings.Pistol = "Пистолет";
            Strings.Assault_rifle = "Штурм. винтовка";
            Strings.Machine_gun = "Пулемет";
            Strings.Snipe_rifle = "Снайперская винтовка";
            // You_killed and You_are_lose are complete phrases. Left_the_game starts with a
            // lowercase verb and has no subject, so it reads as the end of a sentence whose
            // subject comes from elsewhere.
            Strings.You_killed = "Ты убил";
            Strings.You_are_lose = "Тебя убили";
            Strings.Left_the_game = "покинул игру";
            // The victory messages spell out the team names themselves instead of reusing CTO_team
            // or Terrorist_team, so renaming a team means editing these too.
            Strings.Terror_team_win = "Террористы выграли!";
            Strings.Cto_team_win = "Силы Антитерора выграли!";
            Strings.Game_restarted = "Игра перезапущена";
            Strings.Game_over = "Игра окончена";
            Strings.in_game = "в игре";
            // Only the wording of this yes/no question is supplied here; answering it is handled
            // outside this method.
            Strings.mes_you_want_logout_from_game = "Вы уверенны что хотите выйти из матча?";
            Strings.no_players_in_the_ATO_team = "В команде Антитеррора нет игроков!";
            Strings.no_players_in_the_Terror_team = "В команде Террористов нет игроков!";
            // Land_mine is the value that LandMine's constructor copies into its name. A LandMine
            // therefore keeps the caption of whichever language was applied before it was created,
            // even if the language changes later.
            Strings.Granade_F1 = "Граната Ф1";
            Strings.Mine_PMN3 = "Мина ПМН-3";
            Strings.Mine_MON50 = "Мина управляемая МОН-50";
            Strings.Land_mine = "Управляемый фугас";
            Strings.Your_device_must_be_signed = "Ваше устройство должно быть авторизировано в Google!";
            Strings.You_need_permissions = "Необходимо получить все разрешения!";
            Strings.Enter_your_barcode = "Укажите свой штрихкод в настройках";
            // The ten-second figure exists only in this text; nothing here reads or enforces it.
            Strings.The_mine_will_be_activated = "Мина будет активирована через 10 сек. Отойдите!";
            // LandMine.PrepareAction shows this message when the controller's current position is
            // empty, and then cancels the action.
            Strings.Can_not_determine_your_position = "Не возможно определить ваше положение";
            // Time and Killed end with a colon and a space, and YouAddedCoins also ends with a
            // space, so a value appended directly after them is already separated.
            Strings.Time = "Время: ";
            Strings.Killed = "Уничтожено врагов: ";
            Strings.To_connect_the_bluetooth_gun = "Для подключения bluetooth gun - нажмите курок и кнопку Старт";
            Strings.YouAddedCoins = "Вам добавлено ";
            // Coins has no leading space, so if it is appended after a number the separator has to
            // come from the code that builds the text.
            Strings.Coins = "монет";
            Strings.Nobody = "Никого";
            Strings.Quantity = "Количество";
            Strings.Please_add_targets = "Пожалуйста добавьте мишени.";
            // The 1000-coin offer is fixed in the question text and is not a parameter.
            Strings.Not_have_enough_coins = "У вас не хватает монет для покупки. Желаете купить 1000 монет?";

            // Game mode titles. BattleRoyale keeps the English term in both languages.
            Strings.TeamVSteam = "Отряд на отряд";
            Strings.Survival = "Выживание";
            Strings.BattleRoyale = "Battle Royale";
            // The C# compiler folds these + joins of literals into one constant string. Each piece
            // ends with a space, so the sentences stay separated after joining.
            Strings.TeamVSteam_D = "Команда антитеррора против команды террористов. " +
                                   "Побеждает команда в которой остались живые игроки. " +
                                   "Террористы должны взорвать точку Х радиоуправляемой бомбой.";
            Strings.Survival_D = "Все против всех. Выигрывает последний выживший игрок.";
            Strings.BattleRoyale_D = "Все появляются без оружия. Оружие разбросано в радиусе 200 м. " +
                                     "от создателя игры. Ваша задача найти оружие и убить противников. " +
                                     "Поле боя постояно обстреливается артилерией, сначала с края двигаясь к центру.";
            // The ten-minute round and the respawn rules here are description text only; this
            // method reads them from no setting.
            Strings.Deathmatch_D = "Все против всех. Один раунд 10 минут. Цель игры - собрать больше фрагов. " +
                                   "Если тебя убили - иди на точку возрождения (штрихкод Respawn или точка Х на карте) - возроди себя - вернись в бой. " +
                                   "Точка возрождения (X) устанавливается создателем игры до начала битвы.";
            Strings.Score = "Счет";
            Strings.Winner = "Победитель";
            Strings.GetGift = "Взять";
            Strings.Target = "Мишень";
            Strings.AddTargetsInfo = "Наведите на мишень и кликните по экрану, чтобы добавить ее в список";
            Strings.Find_the_targets = "Вы сможете найти мишени на сайте game-portal.example";
            Strings.Please_rate_it = "Если вам нравится наша игра, пожалуйста оцените ее.";
            // Option_only_for_VIP has a space at both ends, unlike the VIP lines around it in this
            // method, so it already stands apart when placed between other text.
            Strings.This_class_only_for_VIP = "Этот класс доступен только для VIP игроков.";
            Strings.Edit_avatar_only_for_VIP = "Редактировать аватар могут только VIP игроки.";
            Strings.Option_only_for_VIP = " Эта опция игры доступна только для VIP игроков. ";
            Strings.Do_you_want_VIP = "Вы хотите купить VIP статус?";
            // \r\n starts a new line inside the string, and the space after it makes the second
            // line begin with a space.
            Strings.Hi_dogface = "Привет салага! Хочешь пройти обучение? \r\n " +
                                 "Инструкция по игре";
            // The numbered steps live in one string, each ending in \r\n so that each is shown on
            // its own line. A new step needs a literal with the same ending.
            Strings.To_start_a_battle = "Чтобы начать битву тебе нужно: \r\n" +
                                        "1. Зайти на сайт gun-store.example . \r\n" +
                                        "2. Скачать и распечатать штрихкоды. \r\n" +
                                        "3. Наклеить на себя штрихкод, и указать его номер в настройках.";
            // Same numbered layout as To_start_a_battle; the last step and the closing thanks
            // share one literal, split by \r\n.
            Strings.VIP_free = "1. Сними Видео как ты играешь с друзьями в AR Warriors. \r\n" +
                               "2. Выложи видео в соцсети(YouTube, Instagram и т.д.). \r\n" +
                               "3. Пришли нам ссылку на  support@mail.example \r\n" +
                               "4. Получи ВИП статус  и 10 монет за каждый лайк под видео. \r\nСпасибо за помощь!";
            // The quoted menu names are typed into this text rather than taken from CreateGameBtn
            // or ConectToGameBtn, so renaming a button leaves this help unchanged. Russian uses
            // typographic quotes here, and Ukrainian uses apostrophes.
            Strings.MultiplayerGame = "Игра с друзьями. \r\n" +
                                      "1. В меню “СОЗДАТЬ” укажите имя игры и запустите её.(Штрихкод 1000) \r\n" +
                                      "2. В меню “ПОДКЛЮЧИТЬСЯ” твои друзья смогут найти игру и присоединиться. \r\n" +
                                      "3. Сканируйте цвета одежды противников. Можно играть! \r\n" +
                                      "* Если не с кем поиграть, попробуйте режим “Тренировка”. \r\n" +
                                      "Подробнее на сайте: gun-store.example";
            // Ends with \r\n, which leaves an empty last line. The Ukrainian text is a single,
            // shorter literal.
            Strings.BottlesShooting = "Потренируйтесь в стрельбе перед битвой с друзьями. \r\n" +
                                      "Стреляй по: бутылкам, компьютерам, машинам… \r\n";
            Strings.ScanColors = "Отсканируйте цвета для всех противников!";
            Strings.WeaponAnimation = "Анимация оружия на этом устройстве может создать проблемы!";
            Strings.Color = "Цвет";
            Strings.WeaponsAndEquipment = "Оружие и оборудование";

            // From here to Create, each label is a single short literal with no line break.
            Strings.StartBtn = "Старт";
            Strings.StopBtn = "Стоп";
            Strings.TrainingBtn = "Тренировка";
            Strings.CreateGameBtn = "Создать матч";
            Strings.ConectToGameBtn = "Подключиться";
            Strings.SettingsBtn = "Настройки";
            Strings.ShopBtn = "Магазин";
            Strings.Opponents = "Противники";
            Strings.Team = "Команда";
            Strings.Barcode = "Штрих-код";
            Strings.Buy = "Купить";
            Strings.GameName = "Имя игры";
            Strings.PinCode = "Пин-код";
            Strings.PlayersCount = "Количество игроков";
            Strings.AvaibleGames = "Доступные игры";
            Strings.MinRank = "Мин звание";
            Strings.Scene = "Сценарий";
            Strings.Antiterror = "Антитеррор";
            Strings.Arena = "Арена";
            Strings.Search = "Поиск";
            Strings.Name = "Имя";
            Strings.Creator = "Создатель";
            // Labels for the configurable shot, reload, zoom and radio buttons, followed by the
            // display options.
            Strings.ButtonShot = "Кнопка выстрела";
            Strings.ButtonReload = "Кнопка перезарядки";
            Strings.ButtonZoom = "Кнопка прицел";
            Strings.ButtonRadio = "Кнопка рации";
            Strings.AutoFocus = "Автофокус";
            Strings.ShowWeapon = "Показывать оружие";
            Strings.ShowBlood = "Показывать кровь";
            Strings.Volume = "Громкость";
            Strings.Server = "Сервер";
            Strings.Reset = "Сбросить AR Gun";
            Strings.ChangeWeapon = "Смена оружия";
            Strings.Ready = "Готов";
            Strings.How_to_play = "Как играть?";
            // Link fields are assigned per language like any other text, so each language can send
            // the player to its own page.
            Strings.Buy_gun_link = "http://gun-store.example";
            Strings.How_to_play_link = "https://www.youtube.com/embed/t74ZJRCohnE";
            Strings.Create = "Создать";

            // Shop.ProductsNames is a second static table filled the same way. Not every key
            // starting with MAGAZINE_ is ammunition: MAGAZINE_BARRET and MAGAZINE_NSVT hold weapon
            // names, and VAL, GRANADE, MINE and LAND_MINE have no prefix.
            Shop.ProductsNames.MAGAZINE_AK = "Патроны к штурмовой винтовке";
            Shop.ProductsNames.MAGAZINE_SVD = "Патроны к снайперской винтовке";
            Shop.ProductsNames.MAGAZINE_PK = "Пулеметная лента";
            Shop.ProductsNames.MAGAZINE_PM = "Патроны для пистолета";
            Shop.ProductsNames.MAGAZINE_BARRET = "Barrett M82";
            Shop.ProductsNames.MAGAZINE_NSVT = "НСВ - 12.7";
            Shop.ProductsNames.VAL = "АС «Вал»";
            Shop.ProductsNames.GRANADE = "Граната";
            Shop.ProductsNames.MINE = "Мина";
            Shop.ProductsNames.LAND_MINE = "Радиоуправляемая мина";

            // Descriptions use the product key plus _D. Round counts such as 10 for the sniper
            // rifle and 100 for the belt are wording only; no product data is read here.
            Shop.ProductsNames.MAGAZINE_AK_D = "Дополнительные патроны для штурмовой винтовки или ружья.";
            Shop.ProductsNames.MAGAZINE_SVD_D = "Дополнительные патроны (10 шт.) Для снайперской винтовки.";
            Shop.ProductsNames.MAGAZINE_PK_D = "Дополнительная пулеметная лента, 100 боеприпасов.";
            Shop.ProductsNames.MAGAZINE_PM_D = "Магазин для пистолета.";
            Shop.ProductsNames.MAGAZINE_BARRET_D = "Снайперская винтовка Barrett M82 .";
            Shop.ProductsNames.MAGAZINE_NSVT_D = "Пулемет NSV-12.7 для пулеметчика.";
            Shop.ProductsNames.REMINGTON870_D = "Ружье REMINGTON 870 для штурмовых подразделений.";
            Shop.ProductsNames.VAL_D = "Бесшумный автомат для диверсанта.";
            Shop.ProductsNames.GRANADE_D = "Дополнительная ручная граната.";
            Shop.ProductsNames.MINE_D = "Дополнительная противопехотная мина.";
            Shop.ProductsNames.LAND_MINE_D = "Дополнительная радиоуправляемая мина.";

            // Gear, services and rank upgrades, named here and described in the _D block below.
            Shop.ProductsNames.ARMOR_WEAR = "Бронежилет";
            Shop.ProductsNames.COMUFLAGE_WEAR = "Камуфляжная одежда";
            Shop.ProductsNames.RADIO_SET = "Радиоприемник";
            Shop.ProductsNames.PROF_RADIO_SET = "Цифровой радиоприемник";
            Shop.ProductsNames.RADIO_EXPLORATION = "Радиоразведка";
            Shop.ProductsNames.ENGENEERING_EUQIP = "Миноискатель";
            Shop.ProductsNames.MUFLLER = "Глушитель";
            Shop.ProductsNames.OPTICAL_SIGHT = "Оптический прицел";
            Shop.ProductsNames.FIRST_AID_KIT = "Аптечка";
            Shop.ProductsNames.AERO_RECON = "Разведка Дроном";
            Shop.ProductsNames.ARTILLERY = "Артиллерийская поддержка";
            Shop.ProductsNames.MAP = "Локальная карта";
            Shop.ProductsNames.SERGEANTS_SCHOOL = "Школа сержантов";
            Shop.ProductsNames.OFFICER_SCHOOL = "Школа офицеров";

            // Requirements such as a radio for radio exploration, or a map for drone
            // reconnaissance and artillery, appear only in these descriptions; this method
            // enforces no such rule.
            Shop.ProductsNames.ARMOR_WEAR_D = "Уменьшает урон от пуль и фрагментов на 50%.";
            Shop.ProductsNames.COMUFLAGE_WEAR_D = "Камуфляжная одежда. Позволяет вам быть незаметными для разведывательных беспилотных летательных аппаратов противника.";
            Shop.ProductsNames.RADIO_SET_D = "Позволяет общаться с вашей командой.";
            Shop.ProductsNames.PROF_RADIO_SET_D = "Позволяет общаться с вашей командой. Защищен от прослушивания.";
            Shop.ProductsNames.RADIO_EXPLORATION_D = "Позволяет слушать аналоговое радио оппонентов. Для работы требуется радиоприемник.";
            Shop.ProductsNames.ENGENEERING_EUQIP_D = "Миноискатель,позволяет обнаруживать мины.";
            Shop.ProductsNames.MUFLLER_D = "Делает звук выстрела тише.";
            Shop.ProductsNames.OPTICAL_SIGHT_D = "Приближает прицел на автомате и пулемете.";
            Shop.ProductsNames.FIRST_AID_KIT_D = "Позволяет восстановить жизнь вашим раненым товарищам.";
            Shop.ProductsNames.AERO_RECON_D = "Вы увидите противников на карте. Для работы требуется карта.";
            Shop.ProductsNames.ARTILLERY_D = "Указав координаты противника, вы можете направить удар артиллерии. Для работы требуется карта.";
            Shop.ProductsNames.MAP_D = "Карта, на которой вы можете увидеть местность и своих товарищей.";
            // The two school entries describe upgrades to sergeant and lieutenant; the rank and
            // reward effects are text, not values.
            Shop.ProductsNames.SERGEANTS_SCHOOL_D = "Повышает звание до сержанта. Дает возможность использовать лучшее оружие и экиперовку. Повышает вознаграждения за победу.";
            Shop.ProductsNames.OFFICER_SCHOOL_D = "Повышает звание до лейтенанта. Дает возможность использовать лучшее оружие и экиперовку. Повышает вознаграждения за победу.";
        }
        #endregion
        #region UA
        // Перевод на украинский
        public void Ua()
        {
            // Assigns the same Strings and Shop.ProductsNames fields as Ru, in the same order, so
            // the two methods can be compared pair by pair. A field added to only one method keeps
            // the other language's text after a switch.
            Strings.Connecting = "Підключення...";
            Strings.Authorization = "Авторизація...";
            Strings.Authorization_error = "Помилка авторизації";
            Strings.Connecting_error = "Помилка підключення";
            Strings.Game_created = "Гра створена";
            Strings.Game_stoped = "Гру зупинено";
            Strings.Authorization_Ok = "Ви підключилися!";
            Strings.You_in_game = "Ви в грі!";
            Strings.Pin_code = "Пін-код:";
            Strings.Enter_pin_code = "Введіть пін-код";
            Strings.Wrong_pin_code = "Не вірний пін-код!";
            Strings.CTO_ = "Антітеррор";
            Strings.Terror_ = "Террор";
            Strings.CTO_team = "Сили Антітеррору";
            Strings.Terrorist_team = "Террористи";
            Strings.Stormtrooper = "Штурмовик";
            Strings.Machine_gunner = "Кулеметник";
            Strings.Sniper = "Снайпер";
            Strings.Saboteur = "Диверсант";
            Strings.You_left_the_game = "Ви покинули гру";
            Strings.Training_game = "Тренування";
            Strings.Adding_a_new_target = "Додавання нової мішені";
            Strings.Target_barcode = "Штрих-код мішені:";
            Strings.No_connection_to_server = "Немає підключення до сервера";
            Strings.Pistol = "Пістолет";
            Strings.Assault_rifle = "Штурм. гвинтівка";
            Strings.Machine_gun = "Кулемет";
            Strings.Snipe_rifle = "Снайперська гвинтівка";
            // Unlike the Russian text, this one ends with a space, so the two languages differ in
            // how a following word is separated.
            Strings.You_killed = "Ти вбив ";
            Strings.You_are_lose = "Тебе вбили";
            Strings.Left_the_game = "покинув гру";
            Strings.Terror_team_win = "Террористи виграли!";
            Strings.Cto_team_win = "Сили Антітеррору виграли!";
            Strings.Game_restarted = "Гру перезапущено";
            Strings.Game_over = "Гра закінчена";
            Strings.in_game = "в грі";

            Strings.mes_you_want_logout_from_game = "Ви впевнені що бажаєте вийти з матчу?";
            Strings.no_players_in_the_ATO_team = "В команді Антиреррору нема гравців!";
            Strings.no_players_in_the_Terror_team = "В команді Терористів нема гравців!";
            Strings.Granade_F1 = "Граната Ф1";
            Strings.Mine_PMN3 = "Мина ПМН-3";
            Strings.Mine_MON50 = "Мина керована МОН-50";
            Strings.Land_mine = "Керований фугас";
            Strings.Your_device_must_be_signed = "Ваш пристрій повинен бути авторизований в Google!";
            Strings.You_need_permissions = "Необхідно отримати всі дозволи!";
            Strings.Enter_your_barcode = "Вкажіть свій штрих-код в налаштуваннях";
            // As in Ru, the ten seconds exist only in the text.
            Strings.The_mine_will_be_activated = "Мина буде активована через 10 сек. відійдіть!";
            Strings.Can_not_determine_your_position = "Не можливо визначити ваше положення";
            Strings.Time = "Час: ";
            Strings.Killed = "Знищено ворогів: ";
            Strings.To_connect_the_bluetooth_gun = "Для підключення  bluetooth gun - натисніть курок та кнопку Старт";
            Strings.YouAddedCoins = "Вам додано ";
            Strings.Coins = "монет";
            Strings.Nobody = "Нікого";
            Strings.Quantity = "Кількість";
            Strings.Please_add_targets = "Будь ласка додайте мішені.";
            Strings.Not_have_enough_coins = "У вас не вистачає монет для покупки. Бажаєте придбати 1000 монет?";

            Strings.TeamVSteam = "Загін на загін";
            Strings.Survival = "Виживання";
            // Kept in English, the same as in Ru.
            Strings.BattleRoyale = "Battle Royale";
            Strings.TeamVSteam_D = "Команда антитеррора проти команди террористів. " +
                                   "Перемагає команда, в якій залишилися живі гравці. " +
                                   "Террористи повинні взорвати точку Х радіо-керованою бомбою.";
            Strings.Survival_D = "Все проти всіх. Виграє останній живий гравець.";
            Strings.BattleRoyale_D = "Всі з'являються без озброєнь. Зброя розібрана в радіусі 200 м. " +
                                     "Від творця гри. Ваша задача знайти зброю і убити противників. " +
                                     "Поле бою постійно обстрілюється артилерією, спочатку з краю рухаючись до центру.";
            // Here the second piece ends without a space and the third begins with one, so the
            // joined text still has a space before the dash.
            Strings.Deathmatch_D = "Всі проти всіх. Один раунд 10 хвилин.Мета гри -зібрати більше Фрагів. " +
                                   "Якщо тебе вбили - йди на точку відродження(штрихкод Respawn або точка Х на карті)" +
                                   " - відродити себе - повернися в бій. Точка відродження(X) встановлюється творцем гри " +
                                   "до початку битви.";
            Strings.Score = "Рахунок";
            Strings.Winner = "Переможець";
            Strings.GetGift = "Взяти";
            Strings.Target = "Мішень";
            Strings.AddTargetsInfo = "Наведіть на мішень та клацніть по екрану, щоб додати її до списку";
            Strings.Find_the_targets = "Ви зможете знайти мішені на сайті game-portal.example";
            Strings.Please_rate_it = "Якщо вам подобається наша гра, будьласка оцініть її.";
            // In this method This_class_only_for_VIP and Edit_avatar_only_for_VIP end with a space
            // and Do_you_want_VIP starts with one, which the Russian texts do not.
            Strings.This_class_only_for_VIP = "Цей клас доступний тільки для VIP гравців. ";
            Strings.Edit_avatar_only_for_VIP = "Редагувати аватар можуть тільки VIP гравці. ";
            Strings.Option_only_for_VIP = " Ця опція гри доступна тільки для VIP гравців. ";
            Strings.Do_you_want_VIP = " Ви бажаєте купити VIP статус?";
            // Same layout as the Russian greeting: \r\n followed by a space.
            Strings.Hi_dogface = "Привіт новобранець! Бажаєш пройти навчання? \r\n " +
                                 "Інструкція по грі";
            Strings.To_start_a_battle = "Щоб розпочати бій, вам потрібно: \r\n" +
                                        "1. Перейдіть на gun-store.example . \r\n" +
                                        "2. Завантажте та роздрукуйте штрих-коди для гри. \r\n" +
                                        "3. Наклейте надрукований штрих-код на себе та вкажіть номер штрих-коду в налаштуваннях гри.";
            Strings.VIP_free = "1. Зніми Відео як ти граєш з друзями в AR Warriors. \r\n" +
                               "2. Виклади відео в соцмережі (YouTube, Instagram і т.д.). \r\n" +
                               "3. Прийшли нам посилання на support@mail.example \r\n" +
                               "4. Отримай ВІП статус і 10 монет за кожний лайк під відео. \r\nДякуємо за допомогу!";
            Strings.MultiplayerGame = "Гра з друзями. \r\n" +
                                      "1. В меню 'СТВОРИТИ' вкажіть ім'я гри та запустіть її.(Штрихкод 1000) \r\n" +
                                      "2. В меню  'ПІДКЛЮЧИТИСЯ' твої друзі зможуть знайти гру та приєднатися. \r\n" +
                                      "3. Скануйте кольори одягу опонентів та можна грати! \r\n" +
                                      "* Якщо ні з ким пограти, спробуйте режим Тренування. \r\n" +
                                      "Детальніше на сайті: gun-store.example";
            // A single literal whose \r\n sits in the middle and is followed by a space, with no
            // trailing line break as in Ru.
            Strings.BottlesShooting = "Тренуйся в стрільбі.\r\n Стріляй по: пляшках, комп'ютерах, машинах...";
            Strings.ScanColors = "Відскануйте кольори для всіх супротивників!";
            Strings.WeaponAnimation = "Анімація зброї на цьому пристрої може створити проблеми!";
            Strings.Color = "Колор";
            Strings.WeaponsAndEquipment = "Зброя та обладнання";

            // Button and setting labels in the same order as Ru.
            Strings.StartBtn = "Старт";
            Strings.StopBtn = "Стоп";
            Strings.TrainingBtn = "Тренування";
            Strings.CreateGameBtn = "Створити матч";
            Strings.ConectToGameBtn = "Пiдключитися";
            Strings.SettingsBtn = "Налаштування";
            Strings.ShopBtn = "Магазин";
            Strings.Opponents = "Противники";
            Strings.Team = "Команда";
            Strings.Barcode = "Штрих-код";
            Strings.Buy = "Купити";
            // The apostrophe in these names needs no escape, because a single quote is plain text
            // inside a double-quoted C# string.
            Strings.GameName = "Им'я гри";
            Strings.PinCode = "Пiн-код";
            Strings.PlayersCount = "Кiлькiсть гравцiв";
            Strings.AvaibleGames = "Доступнi iгри";
            Strings.MinRank = "Мiн звання";
            Strings.Scene = "Сценарiй";
            Strings.Antiterror = "Антитеррор";
            Strings.Arena = "Арена";
            Strings.Search = "Пошук";
            Strings.Name = "Им'я";
            Strings.Creator = "Творець";
            Strings.ButtonShot = "Кнопка пострiлу";
            Strings.ButtonReload = "Кнопка перезарядки";
            Strings.ButtonZoom = "Кнопка прицiлу";
            Strings.ButtonRadio = "Кнопка рацii";
            Strings.AutoFocus = "Авто фокус";
            Strings.ShowWeapon = "Показувати зброю";
            Strings.ShowBlood = "Показувати кров";
            Strings.Volume = "Гучнiсть";
            Strings.Server = "Сервер";
            Strings.Reset = "Зброс AR Gun";
            Strings.ChangeWeapon = "Зміна зброї";
            // Ready has the same text as the Russian label.
            Strings.Ready = "Готов";
            Strings.How_to_play = "Як грати?";
            // The buy link gets its own Ukrainian value rather than a copy of the Russian one,
            // while How_to_play_link holds the same value in both.
            Strings.Buy_gun_link = "https://www.game-portal.example/";
            Strings.How_to_play_link = "https://www.youtube.com/embed/t74ZJRCohnE";
            Strings.Create = "Створити";

            // Product names in the same order as Ru.
            Shop.ProductsNames.MAGAZINE_AK = "Патрони для гвинтівки";
            Shop.ProductsNames.MAGAZINE_SVD = "Патрони для снайперської гвинтівки";
            Shop.ProductsNames.MAGAZINE_PK = "Кулеметна стрічка";
            Shop.ProductsNames.MAGAZINE_PM = "Набої для пiстолета";
            Shop.ProductsNames.MAGAZINE_BARRET = "Barrett M82";
            Shop.ProductsNames.MAGAZINE_NSVT = "НСВ-12.7";
            Shop.ProductsNames.VAL = "АС «Вал»";
            Shop.ProductsNames.GRANADE = "Граната";
            Shop.ProductsNames.MINE = "Мiна";
            Shop.ProductsNames.LAND_MINE = "Радіокерована мiна";

            // This description gives 30 rounds, a count the Russian text does not state; like the
            // others, it is wording only.
            Shop.ProductsNames.MAGAZINE_AK_D = "Додатковий магазин боєприпасів (30 шт) для штурмової гвинтівки.";
            Shop.ProductsNames.MAGAZINE_SVD_D = "Додатковий магазин (10шт) для снайперської гвинтівки.";
            Shop.ProductsNames.MAGAZINE_PK_D = "Додаткова кулеметна лента, 100 боєприпасів";
            Shop.ProductsNames.MAGAZINE_PM_D = "Магазин для пістолета.";
            Shop.ProductsNames.MAGAZINE_BARRET_D = "Снайперська гвинтiвка Barrett M82.";
            Shop.ProductsNames.MAGAZINE_NSVT_D = "Кулемет NSV-12.7 для кулеметника.";
            Shop.ProductsNames.REMINGTON870_D = "Рушниця REMINGTON 870 для штурмових підрозділів.";
            Shop.ProductsNames.VAL_D = "Безшумний автомат для диверсанта.";
            Shop.ProductsNames.GRANADE_D = "Додаткова ручна граната.";
            Shop.ProductsNames.MINE_D = "Додаткова протипіхотна мiна.";
            Shop.ProductsNames.LAND_MINE_D = "Додаткова радіокерована мiна.";

            Shop.ProductsNames.ARMOR_WEAR = "Бронежилет";
            Shop.ProductsNames.COMUFLAGE_WEAR = "Камуфляжний одяг";
            Shop.ProductsNames.RADIO_SET = "Радіоприймач";
            Shop.ProductsNames.PROF_RADIO_SET = "Цифровий радіоприймач";
            Shop.ProductsNames.RADIO_EXPLORATION = "Радіо розвідка";
            Shop.ProductsNames.ENGENEERING_EUQIP = "Міношукач";
            Shop.ProductsNames.MUFLLER = "Глушник для гвинтiвки";
            Shop.ProductsNames.OPTICAL_SIGHT = "Оптичний приціл";
            Shop.ProductsNames.FIRST_AID_KIT = "Аптечка";
            Shop.ProductsNames.AERO_RECON = "Розвідка дроном";
            Shop.ProductsNames.ARTILLERY = "Артилерійська підтримка";
            Shop.ProductsNames.MAP = "Місцева карта";
            Shop.ProductsNames.SERGEANTS_SCHOOL = "Школа сержантів";
            Shop.ProductsNames.OFFICER_SCHOOL = "Школа офіцерів";

            // Last block of gear descriptions, which closes the Ua assignments that mirror Ru one
            // for one.
            Shop.ProductsNames.ARMOR_WEAR_D = "Знижує ураження від куль і фрагментів на 50%.";
            Shop.ProductsNames.COMUFLAGE_WEAR_D = "Дозволяє вам бути непоміченим для розвідувальних беспілотних літальних аппаратів противника.";
            Shop.ProductsNames.RADIO_SET_D = "Дозволяє спілкуватися з вашою командою.";
            Shop.ProductsNames.PROF_RADIO_SET_D = " Дозволяє спілкуватися з вашою командою. Захищений від прослуховування.";
            Shop.ProductsNames.RADIO_EXPLORATION_D = " Дозволяє слухати аналогові радіопередачі супротивників. Для роботи потрібна радіостанція.";
            Shop.ProductsNames.ENGENEERING_EUQIP_D = "Міношукач, дозволяє виявити міни.";
            Shop.ProductsNames.MUFLLER_D = "Робить звук пострілу тихіше.";
            Shop.ProductsNames.OPTICAL_SIGHT_D = "Приближає приціл на автоматі і кулеметі.";
            Shop.ProductsNames.FIRST_AID_KIT_D = "Дозволяє відновити життя своїм пораненим товаришам.";
            Shop.ProductsNames.AERO_RECON_D = "Показує опонентів на карті. Для роботи потрібна карта.";
            Shop.ProductsNames.ARTILLERY_D = "Зазначивши координати ворога, ви можете спрямувати артилерійський удар. Для роботи потрібна карта.";
            Shop.ProductsNames.MAP_D = "Карта, на якій ви можете побачити місцевість та своїх товаришів.";
            Shop.ProductsNames.SERGEANTS_SCHOOL_D = "Підвищує звання до сержанта. Дає можливість використовувати кращу зброю та екіперовку. Підвищує винагороди за перемогу.";
            Shop.ProductsNames.OFFICER_SCHOOL_D = "Підвищує звання до лейтенанта. Дає можливість використовувати кращу зброю та екіперовку. Підвищує винагороди за перемогу.";
        }
        #endregion
    }
}
