/*
 * Language settings numbered 1 to 34, named by three-letter codes. Regional variants add a country
 * suffix, such as engUSA and engGBR, fraCAN and fraFRA, porPRT and porBRA, or zhoCHN and zhoTWN.
 */
namespace Norvirex.AppDevKit.Query2.LibraryInterface
{
    public enum LangParam
    {
        unknown = 0,        //For example EEPROM value is incorrect. known = 0, default languare is setting.
        engUSA = 1,
        engGBR = 2,
        jpn = 3,
        fraCAN = 4,
        fraFRA = 5,
        deu = 6,
        ita = 7,
        spa = 8,
        porPRT = 9,
        porBRA = 10,
        nid = 11,
        nor = 12,
        swe = 13,
        dan = 14,
        fin = 15,
        ind = 16,
        rus = 17,
        bul = 18,
        ukr = 19,
        ces = 20,
        hun = 21,
        pol = 22,
        ron = 23,
        slk = 24,
        slv = 25,
        srp = 26,
        hrv = 27,
        tur = 28,
        ara = 29,
        vie = 30,
        tha = 31,
        zhoCHN = 32,
        zhoTWN = 33,
        kor = 34,
    }
}
