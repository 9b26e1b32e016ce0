using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;

namespace Wassapp
{
    public class Emoji
    {
        /// <summary>
        /// Resolved once from the executable's folder, not the working directory, so image paths
        /// stay valid however the program is started.
        /// </summary>
        private static string PATH = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "emoji"); 
        /// <summary>
        /// Covers only the private-use range U+E001 to U+E537, the same range as the four-digit "E"
        /// entries of the list; emoji above U+FFFF are matched separately in Emojify.
        /// </summary>
        private static string REGEX = @"([\uE001-\uE537])";

        /// <summary>
        /// Entries are searched in order and first match wins, so the order matters wherever a code
        /// or code point repeats. Codes are not unique here: several codes appear twice with
        /// different code points.
        /// </summary>
        private static List<Emoji> EmojiList = new List<Emoji>
        {
            new Emoji(":clown:",                        "1F0CF"),
            new Emoji(":squared cl:",                   "1F191"),
            new Emoji(":squared free:",                 "1F193"),
            new Emoji(":squared ng:",                   "1F196"),
            new Emoji(":squared sos:",                  "1F198"),
            new Emoji(":squared 7981:",                 "1F232"),
            new Emoji(":squared 5408:",                 "1F234"),
            new Emoji(":circled accept:",               "1F251"),
            new Emoji(":foggy:",                        "1F301"),
            new Emoji(":bridge at night:",              "1F309"),
            new Emoji(":volcano:",                      "1F30B"),
            new Emoji(":milky way:",                    "1F30C"),
            new Emoji(":earth europe-africa:",          "1F30D"),
            new Emoji(":earth americas:",               "1F30E"),
            new Emoji(":earth asia-austrlia:",          "1F30F"),
            new Emoji(":globe meridians:",              "1F310"),
            new Emoji(":new moon:",                     "1F311"),
            new Emoji(":waxing crescent:",              "1F312"),
            new Emoji(":first quarter:",                "1F313"),
            new Emoji(":waxing gibbous:",               "1F314"),
            new Emoji(":full moon:",                    "1F315"),
            new Emoji(":waning gibbous:",               "1F316"),
            new Emoji(":last quarter:",                 "1F317"),
            new Emoji(":waning crescent:",              "1F318"),
            new Emoji(":newmoon:",                      "1F31A"),
            new Emoji(":firstquarter:",                 "1F31B"),
            new Emoji(":lastquarter:",                  "1F31C"),
            new Emoji(":fullmoon:",                     "1F31D"),
            new Emoji(":sun:",                          "1F31E"),
            new Emoji(":shoting star:",                 "1F320"),
            new Emoji(":chestnut:",                     "1F330"),
            new Emoji(":seedling:",                     "1F331"),
            new Emoji(":evergreen tree:",               "1F332"),
            new Emoji(":deciduous tree:",               "1F333"),
            new Emoji(":blossom:",                      "1F33C"),
            new Emoji(":ear of maize:",                 "1F33D"),
            new Emoji(":herb:",                         "1F33F"),
            new Emoji(":mushroom:",                     "1F344"),
            new Emoji(":grapes:",                       "1F347"),
            new Emoji(":melon:",                        "1F348"),
            new Emoji(":lemon:",                        "1F34B"),
            new Emoji(":banana:",                       "1F34C"),
            new Emoji(":pineapple:",                    "1F34D"),
            new Emoji(":green apple:",                  "1F34F"),
            new Emoji(":pear:",                         "1F350"),
            new Emoji(":peach:",                        "1F351"),
            new Emoji(":cherries:",                     "1F352"),
            new Emoji(":pizza:",                        "1F355"),
            new Emoji(":meat:",                         "1F356"),
            new Emoji(":poultry leg:",                  "1F357"),
            new Emoji(":roasted potato:",               "1F360"),
            new Emoji(":fried shrimp:",                 "1F364"),
            new Emoji(":fish cake:",                    "1F365"),
            new Emoji(":ice cream:",                    "1F368"),
            new Emoji(":doughnut:",                     "1F369"),
            new Emoji(":cookie:",                       "1F36A"),
            new Emoji(":chocolate bar:",                "1F36B"),
            new Emoji(":candy:",                        "1F36C"),
            new Emoji(":lollipop:",                     "1F36D"),
            new Emoji(":custard:",                      "1F36E"),
            new Emoji(":honey pot:",                    "1F36F"),
            new Emoji(":wine glass:",                   "1F377"),
            new Emoji(":cocktail glass:",               "1F379"),
            new Emoji(":baby bottle:",                  "1F37C"),
            new Emoji(":confetti ball:",                "1F38A"),
            new Emoji(":tanabata tree:",                "1F38B"),
            new Emoji(":carousel horse:",               "1F3A0"),
            new Emoji(":fishing rod:",                  "1F3A3"),
            new Emoji(":circus tent:",                  "1F3AA"),
            new Emoji(":performing arts:",              "1F3AD"),
            new Emoji(":video game:",                   "1F3AE"),
            new Emoji(":game die:",                     "1F3B2"),
            new Emoji(":bowling:",                      "1F3B3"),
            new Emoji(":flower cards:",                 "1F3B4"),
            new Emoji(":musical keyboard:",             "1F3B9"),
            new Emoji(":violin:",                       "1F3BB"),
            new Emoji(":musical score:",                "1F3BC"),
            new Emoji(":running shirt:",                "1F3BD"),
            new Emoji(":snowboarder:",                  "1F3C2"),
            new Emoji(":horse racing:",                 "1F3C7"),
            new Emoji(":rugby footbal:",                "1F3C9"),
            new Emoji(":house garden:",                 "1F3E1"),
            new Emoji(":post office:",                  "1F3E4"),
            new Emoji(":izakaya lantern:",              "1F3EE"),
            new Emoji(":rat:",                          "1F400"),
            new Emoji(":mouse:",                        "1F401"),
            new Emoji(":ox:",                           "1F402"),
            new Emoji(":water buffalo:",                "1F403"),
            new Emoji(":cow:",                          "1F404"),
            new Emoji(":tiger:",                        "1F405"),
            new Emoji(":leopard:",                      "1F406"),
            new Emoji(":rabbit:",                       "1F407"),
            new Emoji(":cat:",                          "1F408"),
            new Emoji(":dragon:",                       "1F409"),
            new Emoji(":crocodile:",                    "1F40A"),
            new Emoji(":whale:",                        "1F40B"),
            new Emoji(":snail:",                        "1F40C"),
            new Emoji(":ram:",                          "1F40F"),
            new Emoji(":goat:",                         "1F410"),
            new Emoji(":rooster:",                      "1F413"),
            new Emoji(":dog:",                          "1F415"),
            new Emoji(":pig:",                          "1F416"),
            new Emoji(":ant:",                          "1F41C"),
            new Emoji(":honeybee:",                     "1F41D"),
            new Emoji(":lady beetle:",                  "1F41E"),
            new Emoji(":blowfish:",                     "1F421"),
            new Emoji(":turtle:",                       "1F422"),
            new Emoji(":hatching chick:",               "1F423"),
            new Emoji(":front baby chick:",             "1F425"),
            new Emoji(":poodle:",                       "1F429"),
            new Emoji(":dromedary camel:",              "1F42A"),
            new Emoji(":dragon:",                       "1F432"),
            new Emoji(":panda:",                        "1F43C"),
            new Emoji(":pig nose:",                     "1F43D"),
            new Emoji(":paw prints:",                   "1F43E"),
            new Emoji(":tongue:",                       "1F445"),
            new Emoji(":eyeglass:",                     "1F453"),
            new Emoji(":jeans:",                        "1F456"),
            new Emoji(":womans clothes:",               "1F45A"),
            new Emoji(":purse:",                        "1F45B"),
            new Emoji(":pouch:",                        "1F45D"),
            new Emoji(":mans shoe:",                    "1F45E"),
            new Emoji(":bust silhouette:",              "1F464"),
            new Emoji(":busts silhouette:",             "1F465"),
            new Emoji(":family:",                       "1F46A"),
            new Emoji(":men holding hands:",            "1F46C"),
            new Emoji(":women holding hands:",          "1F46D"),
            new Emoji(":bride veil:",                   "1F470"),
            new Emoji(":japanese ogre:",                "1F479"),
            new Emoji(":japanese goblin:",              "1F47A"),
            new Emoji(":love letter:",                  "1F48C"),
            new Emoji(":two hearts:",                   "1F495"),
            new Emoji(":sparkling heart:",              "1F496"),
            new Emoji(":revolving hearts:",             "1F49E"),
            new Emoji(":diamond shape:",                "1F4A0"),
            new Emoji(":collision:",                    "1F4A5"),
            new Emoji(":droplet:",                      "1F4A7"),
            new Emoji(":dizzy:",                        "1F4AB"),
            new Emoji(":speech balloon:",               "1F4AC"),
            new Emoji(":thought balloon:",              "1F4AD"),
            new Emoji(":white flower:",                 "1F4AE"),
            new Emoji(":hundred points:",               "1F4AF"),
            new Emoji(":heavy dollar sign:",            "1F4B2"),
            new Emoji(":credit card:",                  "1F4B3"),
            new Emoji(":yen sign:",                     "1F4B4"),
            new Emoji(":dollar sign:",                  "1F4B5"),
            new Emoji(":euro sign:",                    "1F4B6"),
            new Emoji(":pound sign:",                   "1F4B7"),
            new Emoji(":money wings:",                  "1F4B8"),
            new Emoji(":floppy disk:",                  "1F4BE"),
            new Emoji(":file folder:",                  "1F4C1"),
            new Emoji(":open folder:",                  "1F4C2"),
            new Emoji(":page curl:",                    "1F4C3"),
            new Emoji(":page facing up:",               "1F4C4"),
            new Emoji(":calendar:",                     "1F4C5"),
            new Emoji(":tear-off calendar:",            "1F4C6"),
            new Emoji(":card index:",                   "1F4C7"),
            new Emoji(":chart upwards:",                "1F4C8"),
            new Emoji(":chart downwards:",              "1F4C9"),
            new Emoji(":bar chart:",                    "1F4CA"),
            new Emoji(":clipboard:",                    "1F4CB"),
            new Emoji(":pushpin:",                      "1F4CC"),
            new Emoji(":round pushpin:",                "1F4CD"),
            new Emoji(":paperclip:",                    "1F4CE"),
            new Emoji(":straight ruler:",               "1F4CF"),
            new Emoji(":triangular ruler:",             "1F4D0"),
            new Emoji(":bookmark tabs:",                "1F4D1"),
            new Emoji(":ledger:",                       "1F4D2"),
            new Emoji(":notebook:",                     "1F4D3"),
            new Emoji(":notebook decorative:",          "1F4D4"),
            new Emoji(":closed book:",                  "1F4D5"),
            new Emoji(":green book:",                   "1F4D7"),
            new Emoji(":blue book:",                    "1F4D8"),
            new Emoji(":orange book:",                  "1F4D9"),
            new Emoji(":books:",                        "1F4DA"),
            new Emoji(":name badge:",                   "1F4DB"),
            new Emoji(":scroll:",                       "1F4DC"),
            new Emoji(":telephone receiver:",           "1F4DE"),
            new Emoji(":pager:",                        "1F4DF"),
            new Emoji(":outbox tray:",                  "1F4E4"),
            new Emoji(":inbox tray:",                   "1F4E5"),
            new Emoji(":package:",                      "1F4E6"),
            new Emoji(":e-mail:",                       "1F4E7"),
            new Emoji(":incoming envelope:",            "1F4E8"),
            new Emoji(":closed mailbox lowered flag:",  "1F4EA"),
            new Emoji(":open mailbox raised flag:",     "1F4EC"),
            new Emoji(":open mailbox lowered flag:",    "1F4ED"),
            new Emoji(":postal horn:",                  "1F4EF"),
            new Emoji(":newspaper:",                    "1F4F0"),
            new Emoji(":no mobile phones:",             "1F4F5"),
            new Emoji(":video camera:",                 "1F4F9"),
            new Emoji(":shuffle:",                      "1F500"),
            new Emoji(":repeat:",                       "1F501"),
            new Emoji(":repeat1:",                      "1F502"),
            new Emoji(":inverted repeat:",              "1F503"),
            new Emoji(":refresh:",                      "1F504"),
            new Emoji(":low brightness:",               "1F505"),
            new Emoji(":high brightness:",              "1F506"),
            new Emoji(":speaker cancellation:",         "1F507"),
            new Emoji(":speaker:",                      "1F508"),
            new Emoji(":speaker1:",                     "1F509"),
            new Emoji(":speaker3:",                     "1F50B"),
            new Emoji(":electric plug:",                "1F50C"),
            new Emoji(":right-pointinting:",            "1F50E"),
            new Emoji(":lock ink pen:",                 "1F50F"),
            new Emoji(":closed lock key:",              "1F510"),
            new Emoji(":bell cancel:",                  "1F515"),
            new Emoji(":bookmark:",                     "1F516"),
            new Emoji(":link:",                         "1F517"),
            new Emoji(":radio button:",                 "1F518"),
            new Emoji(":back leftwards arrow:",         "1F519"),
            new Emoji(":end leftwards arrow:",          "1F51A"),
            new Emoji(":on exclamation mark:",          "1F51B"),
            new Emoji(":soon rightwards:",              "1F51C"),
            new Emoji(":keycap ten:",                   "1F51F"),
            new Emoji(":latin capital:",                "1F520"),
            new Emoji(":latin S:",                      "1F521"),
            new Emoji(":numbers:",                      "1F522"),
            new Emoji(":inputs:",                       "1F523"),
            new Emoji(":latin:",                        "1F524"),
            new Emoji(":electric torch:",               "1F526"),
            new Emoji(":wrench:",                       "1F527"),
            new Emoji(":nut and bolt:",                 "1F529"),
            new Emoji(":hocho:",                        "1F52A"),
            new Emoji(":microscope:",                   "1F52C"),
            new Emoji(":telescope:",                    "1F52D"),
            new Emoji(":crystal ball:",                 "1F52E"),
            new Emoji(":L blue circle:",                "1F535"),
            new Emoji(":L orange diamond:",             "1F536"),
            new Emoji(":L blue diamond:",               "1F537"),
            new Emoji(":S orange diamond:",             "1F538"),
            new Emoji(":S blue diamond:",               "1F539"),
            new Emoji(":up triangle:",                  "1F53A"),
            new Emoji(":down triangle:",                "1F53B"),
            new Emoji(":up S triangle:",                "1F53C"),
            new Emoji(":down S triangle:",              "1F53D"),
            new Emoji(":01:30:",                        "1F55C"),
            new Emoji(":02:30:",                        "1F55D"),
            new Emoji(":03:30:",                        "1F55E"),
            new Emoji(":04:30:",                        "1F55F"),
            new Emoji(":05:30:",                        "1F560"),
            new Emoji(":06:30:",                        "1F561"),
            new Emoji(":07:30:",                        "1F562"),
            new Emoji(":08:30:",                        "1F563"),
            new Emoji(":09:30:",                        "1F564"),
            new Emoji(":10:30:",                        "1F565"),
            new Emoji(":11:30:",                        "1F566"),
            new Emoji(":12:30:",                        "1F567"),
            new Emoji(":japan:",                        "1F5FE"),
            new Emoji(":moyai:",                        "1F5FF"),
            new Emoji(":smilling eyes:",                "1F600"),
            new Emoji(":open mouth:",                   "1F605"),
            new Emoji(":open mouth2:",                  "1F606"),
            new Emoji(":angel:",                        "1F607"),
            new Emoji(":devil:",                        "1F608"),
            new Emoji(":savouring:",                    "1F60B"),
            new Emoji(":sunglasses:",                   "1F60E"),
            new Emoji(":neutral:",                      "1F610"),
            new Emoji(":neutral2:",                     "1F611"),
            new Emoji(":neutral3:",                     "1F615"),
            new Emoji(":whitley:",                      "1F617"),
            new Emoji(":whitley2:",                     "1F619"),
            new Emoji(":tongue:",                       "1F61B"),
            new Emoji(":sad:",                          "1F61F"),
            new Emoji(":triumph:",                      "1F624"),
            new Emoji(":scared:",                       "1F626"),
            new Emoji(":scared2:",                      "1F627"),
            new Emoji(":weary:",                        "1F629"),
            new Emoji(":tired:",                        "1F62B"),
            new Emoji(":angry:",                        "1F62C"),
            new Emoji(":surprised:",                    "1F62E"),
            new Emoji(":surprised2:",                   "1F62F"),
            new Emoji(":sleepy:",                       "1F634"),
            new Emoji(":dizzy:",                        "1F635"),
            new Emoji(":without mouth:",                "1F636"),
            new Emoji(":cat smilling:",                 "1F638"),
            new Emoji(":cat tears:",                    "1F639"),
            new Emoji(":cat mouth:",                    "1F63A"),
            new Emoji(":cat heart:",                    "1F63B"),
            new Emoji(":cat smile:",                    "1F63C"),
            new Emoji(":kissing cat:",                  "1F63D"),
            new Emoji(":pouting cat:",                  "1F63E"),
            new Emoji(":crying cat:",                   "1F63F"),
            new Emoji(":weary cat:",                    "1F640"),
            new Emoji(":see-no monkey:",                "1F648"),
            new Emoji(":hear-no monkey:",               "1F649"),
            new Emoji(":speak-no monkey:",              "1F64A"),
            new Emoji(":happy person hand:",            "1F64B"),
            new Emoji(":person frowning:",              "1F64D"),
            new Emoji(":person pounting:",              "1F64E"),
            new Emoji(":person folded hands:",          "1F681"),
            new Emoji(":steam locomotive:",             "1F682"),
            new Emoji(":railway car:",                  "1F686"),
            new Emoji(":light rail:",                   "1F688"),
            new Emoji(":tram:",                         "1F68A"),
            new Emoji(":tram car:",                     "1F68B"),
            new Emoji(":oncoming bus:",                 "1F68D"),
            new Emoji(":trolleybus:",                   "1F68E"),
            new Emoji(":minibus:",                      "1F690"),
            new Emoji(":oncoming police car:",          "1F694"),
            new Emoji(":oncoming taxi:",                "1F696"),
            new Emoji(":oncoming auto:",                "1F698"),
            new Emoji(":articulated lorry:",            "1F69B"),
            new Emoji(":tractor:",                      "1F69C"),
            new Emoji(":monorail:",                     "1F69D"),
            new Emoji(":mountain rail:",                "1F69E"),
            new Emoji(":suspension rail:",              "1F69F"),
            new Emoji(":mountain cableway:",            "1F6A0"),
            new Emoji(":aerial tramway:",               "1F6A1"),
            new Emoji(":rowboat:",                      "1F6A3"),
            new Emoji(":traffic light:",                "1F6A6"),
            new Emoji(":police light:",                 "1F6A8"),
            new Emoji(":triangular flag:",              "1F6A9"),
            new Emoji(":door:",                         "1F6AA"),
            new Emoji(":no entry sign:",                "1F6AB"),
            new Emoji(":put litter:",                   "1F6AE"),
            new Emoji(":not litter:",                   "1F6AF"),
            new Emoji(":potable water:",                "1F6B0"),
            new Emoji(":non-potable water:",            "1F6B1"),
            new Emoji(":no bicycles:",                  "1F6B3"),
            new Emoji(":bicyclist:",                    "1F6B4"),
            new Emoji(":mountain bicyclist:",           "1F6B5"),
            new Emoji(":no pedestrians:",               "1F6B7"),
            new Emoji(":children crossing:",            "1F6B8"),
            new Emoji(":shower:",                       "1F6BF"),
            new Emoji(":bathtub:",                      "1F6C1"),
            new Emoji(":passport control:",             "1F6C2"),
            new Emoji(":customs:",                      "1F6C3"),
            new Emoji(":baggage claim:",                "1F6C4"),
            new Emoji(":left luggage:",                 "1F6C5"),
            new Emoji(":!!:",                           "203C"),
            new Emoji(":!?:",                           "2049"),
            new Emoji(":information source:",           "2139"),
            new Emoji(":left right arrow:",             "2194"),
            new Emoji(":up down arrow:",                "2195"),
            new Emoji(":leftwards arrow:",              "21A9"),
            new Emoji(":rightwards arrow:",             "21AA"),
            new Emoji(":watch:",                        "231A"),
            new Emoji(":hourglass:",                    "231B"),
            new Emoji(":black up triangle:",            "23EB"),
            new Emoji(":black down triangle:",          "23EC"),
            new Emoji(":alarm clock:",                  "23F0"),
            new Emoji(":hourglass flowing:",            "23F3"),
            new Emoji(":circled M:",                    "24C2"),
            new Emoji(":black S square:",               "25AA"),
            new Emoji(":white S square:",               "25AB"),
            new Emoji(":white M square:",               "25FB"),
            new Emoji(":black M square:",               "25FC"),
            new Emoji(":white MS square:",              "25FD"),
            new Emoji(":black MS square:",              "25FE"),
            new Emoji(":check box:",                    "2611"),
            new Emoji(":recycling:",                    "267B"),
            new Emoji(":anchor:",                       "2693"),
            new Emoji(":M white circle:",               "26AA"),
            new Emoji(":M black circle:",               "26AB"),
            new Emoji(":sun cloud:",                    "26C5"),
            new Emoji(":no entry:",                     "26D4"),
            new Emoji(":white check mark:",             "2705"),
            new Emoji(":envelope:",                     "2709"),
            new Emoji(":pencil:",                       "270F"),
            new Emoji(":black nib:",                    "2712"),
            new Emoji(":check mark:",                   "2714"),
            new Emoji(":multiplication x:",             "2716"),
            new Emoji(":snowflake:",                    "2744"),
            new Emoji(":sparkle:",                      "2747"),
            new Emoji(":- squared cross:",              "274E"),
            new Emoji(":+:",                            "2795"),
            new Emoji(":-:",                            "2796"),
            new Emoji(":/:",                            "2797"),
            new Emoji(":curly loop:",                   "27B0"),
            new Emoji(":arrow right-upwards:",          "2934"),
            new Emoji(":arrow right-downwards:",        "2935"),
            new Emoji(":black L square:",               "2B1B"),
            new Emoji(":white L square:",               "2B1C"),
            new Emoji(":wavy dash:",                    "3030"),
            new Emoji(":boy:",                          "E001"),
            new Emoji(":girl:",                         "E002"),
            new Emoji(":kiss:",                         "E003"),
            new Emoji(":man:",                          "E004"),
            new Emoji(":woman:",                        "E005"),
            new Emoji(":pole:",                         "E006"),
            new Emoji(":shoe:",                         "E007"),
            new Emoji(":camera:",                       "E008"),
            new Emoji(":telephone:",                    "E009"),
            new Emoji(":smartphone:",                   "E00A"),
            new Emoji(":fax:",                          "E00B"),
            new Emoji(":computer:",                     "E00C"),
            new Emoji(":fist:",                         "E00D"),
            new Emoji(":thumb up:",                     "E00E"),
            new Emoji(":finger up:",                    "E00F"),
            new Emoji(":hand:",                         "E010"),
            new Emoji(":victory hand:",                 "E011"),
            new Emoji(":palmar:",                       "E012"),
            new Emoji(":skis:",                         "E013"),
            new Emoji(":green:",                        "E014"),
            new Emoji(":tennis ball:",                  "E015"),
            new Emoji(":baseball:",                     "E016"),
            new Emoji(":surfer:",                       "E017"),
            new Emoji(":ball:",                         "E018"),
            new Emoji(":fish:",                         "E019"),
            new Emoji(":horse:",                        "E01A"),
            new Emoji(":car:",                          "E01B"),
            new Emoji(":sailboat:",                     "E01C"),
            new Emoji(":airplane:",                     "E01D"),
            new Emoji(":railtrain:",                    "E01E"),
            new Emoji(":airtrain:",                     "E01F"),
            new Emoji(":question:",                     "E020"),
            new Emoji(":exclamation:",                  "E021"),
            new Emoji(":heart:",                        "E022"),
            new Emoji(":broken heart:",                 "E023"),
            new Emoji(":01:00:",                        "E024"),
            new Emoji(":02:00:",                        "E025"),
            new Emoji(":03:00:",                        "E026"),
            new Emoji(":04:00:",                        "E027"),
            new Emoji(":05:00:",                        "E028"),
            new Emoji(":06:00:",                        "E029"),
            new Emoji(":07:00:",                        "E02A"),
            new Emoji(":08:00:",                        "E02B"),
            new Emoji(":09:00:",                        "E02C"),
            new Emoji(":10:00:",                        "E02D"),
            new Emoji(":11:00:",                        "E02E"),
            new Emoji(":12:00:",                        "E02F"),
            new Emoji(":flower:",                       "E030"),
            new Emoji(":tri:",                          "E031"),
            new Emoji(":rose:",                         "E032"),
            new Emoji(":pine:",                         "E033"),
            new Emoji(":ring:",                         "E034"),
            new Emoji(":diamond:",                      "E035"),
            new Emoji(":house:",                        "E036"),
            new Emoji(":church:",                       "E037"),
            new Emoji(":building:",                     "E038"),
            new Emoji(":trainstation:",                 "E039"),
            new Emoji(":fuel:",                         "E03A"),
            new Emoji(":mountain picture:",             "E03B"),
            new Emoji(":microphone:",                   "E03C"),
            new Emoji(":cinema camera:",                "E03D"),
            new Emoji(":musical note:",                 "E03E"),
            new Emoji(":key:",                          "E03F"),
            new Emoji(":saxo:",                         "E040"),
            new Emoji(":electric guitar:",              "E041"),
            new Emoji(":trumpet:",                      "E042"),
            new Emoji(":fork and knife:",               "E043"),
            new Emoji(":cockteil:",                     "E044"),
            new Emoji(":coffe:",                        "E045"),
            new Emoji(":cake piece:",                   "E046"),
            new Emoji(":beer:",                         "E047"),
            new Emoji(":snowman:",                      "E048"),
            new Emoji(":cloud:",                        "E049"),
            new Emoji(":sun:",                          "E04A"),
            new Emoji(":umbrella:",                     "E04B"),
            new Emoji(":moon:",                         "E04C"),
            new Emoji(":dawn:",                         "E04D"),
            new Emoji(":angel:",                        "E04E"),
            new Emoji(":mouse:",                        "E04F"),
            new Emoji(":tiger:",                        "E050"),
            new Emoji(":bear:",                         "E051"),
            new Emoji(":puppy:",                        "E052"),
            new Emoji(":rat:",                          "E053"),
            new Emoji(":whale:",                        "E054"),
            new Emoji(":penguin:",                      "E055"),
            new Emoji(":blushing:",                     "E056"),
            new Emoji(":happy:",                        "E057"),
            new Emoji(":sad:",                          "E058"),
            new Emoji(":angry:",                        "E059"),
            new Emoji(":eyes poop:",                    "E05A"),
            new Emoji(":closed mailbox raised flag:",   "E101"),
            new Emoji(":mailbox:",                      "E102"),
            new Emoji(":envelope arrow:",               "E103"),
            new Emoji(":smartphoe arrow:",              "E104"),
            new Emoji(":crazy:",                        "E105"),
            new Emoji(":loved:",                        "E106"),
            new Emoji(":scared:",                       "E107"),
            new Emoji(":surprise:",                     "E108"),
            new Emoji(":happy monkey:",                 "E109"),
            new Emoji(":octopus:",                      "E10A"),
            new Emoji(":pig:",                          "E10B"),
            new Emoji(":alien:",                        "E10C"),
            new Emoji(":rocket:",                       "E10D"),
            new Emoji(":crown:",                        "E10E"),
            new Emoji(":bulb:",                         "E10F"),
            new Emoji(":clover:",                       "E110"),
            new Emoji(":couple inlove:",                "E111"),
            new Emoji(":gift:",                         "E112"),
            new Emoji(":gun:",                          "E113"),
            new Emoji(":lupe:",                         "E114"),
            new Emoji(":running man:",                  "E115"),
            new Emoji(":hammer:",                       "E116"),
            new Emoji(":fireworks:",                    "E117"),
            new Emoji(":leaf:",                         "E118"),
            new Emoji(":leaves:",                       "E119"),
            new Emoji(":devil:",                        "E11A"),
            new Emoji(":ghost:",                        "E11B"),
            new Emoji(":skull:",                        "E11C"),
            new Emoji(":fire:",                         "E11D"),
            new Emoji(":briefcase:",                    "E11E"),
            new Emoji(":seat:",                         "E11F"),
            new Emoji(":hamburguer:",                   "E120"),
            new Emoji(":pie:",                          "E121"),
            new Emoji(":shelter tent:",                 "E122"),
            new Emoji(":heat:",                         "E123"),
            new Emoji(":noria:",                        "E124"),
            new Emoji(":ticket:",                       "E125"),
            new Emoji(":cd:",                           "E126"),
            new Emoji(":dvd:",                          "E127"),
            new Emoji(":radio:",                        "E128"),
            new Emoji(":vhs:",                          "E129"),
            new Emoji(":television:",                   "E12A"),
            new Emoji(":pixel alien:",                  "E12B"),
            new Emoji(":tail m:",                       "E12C"),
            new Emoji(":symbol:",                       "E12D"),
            new Emoji(":vs:",                           "E12E"),
            new Emoji(":$ bag:",                        "E12F"),
            new Emoji(":dartboard:",                    "E130"),
            new Emoji(":trophy:",                       "E131"),
            new Emoji(":checkered flag:",               "E132"),
            new Emoji(":slot machine:",                 "E133"),
            new Emoji(":racehorse:",                    "E134"),
            new Emoji(":raceboat:",                     "E135"),
            new Emoji(":bicycle:",                      "E136"),
            new Emoji(":hurdle:",                       "E137"),
            new Emoji(":man:",                          "E138"),
            new Emoji(":woman:",                        "E139"),
            new Emoji(":swimming:",                     "E13A"),
            new Emoji(":needle:",                       "E13B"),
            new Emoji(":zzz:",                          "E13C"),
            new Emoji(":lightning:",                    "E13D"),
            new Emoji(":heeled shoe:",                  "E13E"),
            new Emoji(":bathtub:",                      "E13F"),
            new Emoji(":toilet:",                       "E140"),
            new Emoji(":sounding speaker:",             "E141"),
            new Emoji(":outside speaker:",              "E142"),
            new Emoji(":flags:",                        "E143"),
            new Emoji(":locked:",                       "E144"),
            new Emoji(":unlocked:",                     "E145"),
            new Emoji(":city picture:",                 "E146"),
            new Emoji(":pan:",                          "E147"),
            new Emoji(":open book:",                    "E148"),
            new Emoji(":inputs:",                       "E149"),
            new Emoji(":graphic:",                      "E14A"),
            new Emoji(":parabolic:",                    "E14B"),
            new Emoji(":biceps:",                       "E14C"),
            new Emoji(":bank:",                         "E14D"),
            new Emoji(":trafficlight:",                 "E14E"),
            new Emoji(":p:",                            "E14F"),
            new Emoji(":traffic signal:",               "E150"),
            new Emoji(":unisex:",                       "E151"),
            new Emoji(":policeman:",                    "E152"),
            new Emoji(":building3:",                    "E153"),
            new Emoji(":atm:",                          "E154"),
            new Emoji(":hospital:",                     "E155"),
            new Emoji(":building24:",                   "E156"),
            new Emoji(":clock building:",               "E157"),
            new Emoji(":buildingh:",                    "E158"),
            new Emoji(":bus right:",                    "E159"),
            new Emoji(":taxi:",                         "E15A"),
            new Emoji(":walking man:",                  "E201"),
            new Emoji(":ship:",                         "E202"),
            new Emoji(":]]:",                           "E203"),
            new Emoji(":heart:",                        "E204"),
            new Emoji(":x:",                            "E205"),
            new Emoji(":compass:",                      "E206"),
            new Emoji(":no 18:",                        "E207"),
            new Emoji(":no smoke:",                     "E208"),
            new Emoji(":multicolor arrow:",             "E209"),
            new Emoji(":wheelchair:",                   "E20A"),
            new Emoji(":coverage:",                     "E20B"),
            new Emoji(":poker heart:",                  "E20C"),
            new Emoji(":poker diamond:",                "E20D"),
            new Emoji(":poker spades:",                 "E20E"),
            new Emoji(":poker clover:",                 "E20F"),
            new Emoji(":#:",                            "E210"),
            new Emoji(":glasses:",                      "E211"),
            new Emoji(":new:",                          "E212"),
            new Emoji(":up!:",                          "E213"),
            new Emoji(":cool:",                         "E214"),
            new Emoji(":symbol e215:",                  "E215"),
            new Emoji(":symbol e216:",                  "E216"),
            new Emoji(":symbol e217:",                  "E217"),
            new Emoji(":symbol e218:",                  "E218"),
            new Emoji(":red ball:",                     "E219"),
            new Emoji(":two squares:",                  "E21A"),
            new Emoji(":inverted two squares:",         "E21B"),
            new Emoji(":symbol 1:",                     "E21C"),
            new Emoji(":symbol 2:",                     "E21D"),
            new Emoji(":symbol 3:",                     "E21E"),
            new Emoji(":symbol 4:",                     "E21F"),
            new Emoji(":symbol 5:",                     "E220"),
            new Emoji(":symbol 6:",                     "E221"),
            new Emoji(":symbol 7:",                     "E222"),
            new Emoji(":symbol 8:",                     "E223"),
            new Emoji(":symbol 9:",                     "E224"),
            new Emoji(":symbol 0:",                     "E225"),
            new Emoji(":symbol e226:",                  "E226"),
            new Emoji(":symbol e227:",                  "E227"),
            new Emoji(":symbol e228:",                  "E228"),
            new Emoji(":symbol id:",                    "E229"),
            new Emoji(":symbol e22a:",                  "E22A"),
            new Emoji(":symbol e22b:",                  "E22B"),
            new Emoji(":symbol e22c:",                  "E22C"),
            new Emoji(":symbol e22d:",                  "E22D"),
            new Emoji(":pointing up:",                  "E22E"),
            new Emoji(":pointing down:",                "E22F"),
            new Emoji(":pointing left:",                "E230"),
            new Emoji(":pointing right:",               "E231"),
            new Emoji(":arrow up:",                     "E232"),
            new Emoji(":arrow down:",                   "E233"),
            new Emoji(":arrow right:",                  "E234"),
            new Emoji(":arrow left:",                   "E235"),
            new Emoji(":arrow upright:",                "E236"),
            new Emoji(":arrow upleft:",                 "E237"),
            new Emoji(":arrow downright:",              "E238"),
            new Emoji(":arrow downleft:",               "E239"),
            new Emoji(":play right:",                   "E23A"),
            new Emoji(":play left:",                    "E23B"),
            new Emoji(":forward:",                      "E23C"),
            new Emoji(":rewind:",                       "E23D"),
            new Emoji(":star of david:",                "E23E"),
            new Emoji(":aries:",                        "E23F"),
            new Emoji(":taurus:",                       "E240"),
            new Emoji(":gemini:",                       "E241"),
            new Emoji(":cancer:",                       "E242"),
            new Emoji(":leo:",                          "E243"),
            new Emoji(":virgo:",                        "E244"),
            new Emoji(":libra:",                        "E245"),
            new Emoji(":scorpio:",                      "E246"),
            new Emoji(":sagittarius:",                  "E247"),
            new Emoji(":capricorn:",                    "E248"),
            new Emoji(":aquarius:",                     "E249"),
            new Emoji(":pisces:",                       "E24A"),
            new Emoji(":ofiuco:",                       "E24B"),
            new Emoji(":top:",                          "E24C"),
            new Emoji(":ok:",                           "E24D"),
            new Emoji(":(c):",                          "E24E"),
            new Emoji(":(r):",                          "E24F"),
            new Emoji(":mobile heart:",                 "E250"),
            new Emoji(":mobile off:",                   "E251"),
            new Emoji(":warning:",                      "E252"),
            new Emoji(":girl hand:",                    "E253"),
            new Emoji(":note pencil:",                  "E301"),
            new Emoji(":tie:",                          "E302"),
            new Emoji(":flower1:",                      "E303"),
            new Emoji(":flower2:",                      "E304"),
            new Emoji(":flower3:",                      "E305"),
            new Emoji(":flower4:",                      "E306"),
            new Emoji(":flower5:",                      "E307"),
            new Emoji(":flower6:",                      "E308"),
            new Emoji(":wc:",                           "E309"),
            new Emoji(":headphone:",                    "E30A"),
            new Emoji(":vassel:",                       "E30B"),
            new Emoji(":beers:",                        "E30C"),
            new Emoji(":symbol e30d:",                  "E30D"),
            new Emoji(":cigarette:",                    "E30E"),
            new Emoji(":pill:",                         "E30F"),
            new Emoji(":ballon:",                       "E310"),
            new Emoji(":bomb:",                         "E311"),
            new Emoji(":party hat:",                    "E312"),
            new Emoji(":scissors:",                     "E313"),
            new Emoji(":bow:",                          "E314"),
            new Emoji(":symbol e315:",                  "E315"),
            new Emoji(":mo disk:",                      "E316"),
            new Emoji(":megaphono:",                    "E317"),
            new Emoji(":symbol e318:",                  "E318"),
            new Emoji(":dress:",                        "E319"),
            new Emoji(":sandals:",                      "E31A"),
            new Emoji(":boots:",                        "E31B"),
            new Emoji(":lipstick:",                     "E31C"),
            new Emoji(":pinto:",                        "E31D"),
            new Emoji(":wash hair:",                    "E31E"),
            new Emoji(":haircut:",                      "E31F"),
            new Emoji(":spool:",                        "E320"),
            new Emoji(":kimono:",                       "E321"),
            new Emoji(":bikini:",                       "E322"),
            new Emoji(":handbag:",                      "E323"),
            new Emoji(":slate:",                        "E324"),
            new Emoji(":bell:",                         "E325"),
            new Emoji(":musical notes:",                "E326"),
            new Emoji(":heart waves:",                  "E327"),
            new Emoji(":triple heart:",                 "E328"),
            new Emoji(":heart arrow:",                  "E329"),
            new Emoji(":blue heart:",                   "E32A"),
            new Emoji(":green heart:",                  "E32B"),
            new Emoji(":yellow heart:",                 "E32C"),
            new Emoji(":purple heart:",                 "E32D"),
            new Emoji(":stars3:",                       "E32E"),
            new Emoji(":star:",                         "E32F"),
            new Emoji(":boost wind:",                   "E330"),
            new Emoji(":drops:",                        "E331"),
            new Emoji(":circle:",                       "E332"),
            new Emoji(":cross:",                        "E333"),
            new Emoji(":square:",                       "E334"),
            new Emoji(":star:",                         "E335"),
            new Emoji(":? light:",                      "E336"),
            new Emoji(":! light:",                      "E337"),
            new Emoji(":soup:",                         "E338"),
            new Emoji(":bread:",                        "E339"),
            new Emoji(":icecream2:",                    "E33A"),
            new Emoji(":chips:",                        "E33B"),
            new Emoji(":skewer:",                       "E33C"),
            new Emoji(":cookie:",                       "E33D"),
            new Emoji(":rice bowl:",                    "E33E"),
            new Emoji(":spaghetti:",                    "E33F"),
            new Emoji(":noodles:",                      "E340"),
            new Emoji(":dish:",                         "E341"),
            new Emoji(":symbol e342:",                  "E342"),
            new Emoji(":skewer2:",                      "E343"),
            new Emoji(":scones:",                       "E344"),
            new Emoji(":red apple:",                    "E345"),
            new Emoji(":orange:",                       "E346"),
            new Emoji(":strawberry:",                   "E347"),
            new Emoji(":watermelon:",                   "E348"),
            new Emoji(":tomato:",                       "E349"),
            new Emoji(":eggplant:",                     "E34A"),
            new Emoji(":birthday cake:",                "E34B"),
            new Emoji(":bento:",                        "E34C"),
            new Emoji(":hot soup:",                     "E34D"),
            new Emoji("::'(:",                          "E401"),
            new Emoji("::/:",                           "E402"),
            new Emoji(":sad:",                          "E403"),
            new Emoji(":teeth:",                        "E404"),
            new Emoji(":;):",                           "E405"),
            new Emoji(":x(:",                           "E406"),
            new Emoji(":trembling:",                    "E407"),
            new Emoji(":mucus:",                        "E408"),
            new Emoji(":xp:",                           "E409"),
            new Emoji(":sleepy:",                       "E40A"),
            new Emoji(":frost:",                        "E40B"),
            new Emoji(":mask:",                         "E40C"),
            new Emoji(":surprised:",                    "E40D"),
            new Emoji(":doubt:",                        "E40E"),
            new Emoji(":frost tear:",                   "E40F"),
            new Emoji(":xo:",                           "E410"),
            new Emoji(":waterfall:",                    "E411"),
            new Emoji(":lol:",                          "E412"),
            new Emoji(":crying:",                       "E413"),
            new Emoji(":blushing:",                     "E414"),
            new Emoji(":happy:",                        "E415"),
            new Emoji(":angry:",                        "E416"),
            new Emoji(":whistle:",                      "E417"),
            new Emoji(":whistle love:",                 "E418"),
            new Emoji(":eyes:",                         "E419"),
            new Emoji(":nose:",                         "E41A"),
            new Emoji(":ear:",                          "E41B"),
            new Emoji(":lips:",                         "E41C"),
            new Emoji(":highfive:",                     "E41D"),
            new Emoji(":handshaking:",                  "E41E"),
            new Emoji(":palms:",                        "E41F"),
            new Emoji(":ok2:",                          "E420"),
            new Emoji(":thumb down:",                   "E421"),
            new Emoji(":pigeon hands:",                 "E422"),
            new Emoji(":girl cross arms:",              "E423"),
            new Emoji(":girl up arms:",                 "E424"),
            new Emoji(":couple inlove:",                "E425"),
            new Emoji(":waiting boy:",                  "E426"),
            new Emoji(":hands up:",                     "E427"),
            new Emoji(":couple:",                       "E428"),
            new Emoji(":two girls:",                    "E429"),
            new Emoji(":basketball:",                   "E42A"),
            new Emoji(":football:",                     "E42B"),
            new Emoji(":black ball:",                   "E42C"),
            new Emoji(":swiming boy:",                  "E42D"),
            new Emoji(":blue car:",                     "E42E"),
            new Emoji(":truck:",                        "E42F"),
            new Emoji(":fire truck:",                   "E430"),
            new Emoji(":ambulance:",                    "E431"),
            new Emoji(":police car:",                   "E432"),
            new Emoji(":roller coaster:",               "E433"),
            new Emoji(":metro:",                        "E434"),
            new Emoji(":highspeed train:",              "E435"),
            new Emoji(":symbol e436:",                  "E436"),
            new Emoji(":gift heart:",                   "E437"),
            new Emoji(":couple2:",                      "E438"),
            new Emoji(":cap:",                          "E439"),
            new Emoji(":backpack:",                     "E43A"),
            new Emoji(":flag fish:",                    "E43B"),
            new Emoji(":closed umbrella:",              "E43C"),
            new Emoji(":church:",                       "E43D"),
            new Emoji(":wave:",                         "E43E"),
            new Emoji(":icecream3:",                    "E43F"),
            new Emoji(":fireworks2:",                   "E440"),
            new Emoji(":conch:",                        "E441"),
            new Emoji(":jellyfish:",                    "E442"),
            new Emoji(":spiral:",                       "E443"),
            new Emoji(":wind plants:",                  "E444"),
            new Emoji(":halloween pumpkin:",            "E445"),
            new Emoji(":symbol e446:",                  "E446"),
            new Emoji(":leaves wave:",                  "E447"),
            new Emoji(":santa:",                        "E448"),
            new Emoji(":down1:",                        "E449"),
            new Emoji(":sunrise1:",                     "E44A"),
            new Emoji(":nightcity:",                    "E44B"),
            new Emoji(":rainbow:",                      "E44C"),
            new Emoji(":buildingHeart:",                "E501"),
            new Emoji(":palette:",                      "E502"),
            new Emoji(":hat:",                          "E503"),
            new Emoji(":building e504:",                "E504"),
            new Emoji(":asian building:",               "E505"),
            new Emoji(":castle:",                       "E506"),
            new Emoji(":camera:",                       "E507"),
            new Emoji(":factory:",                      "E508"),
            new Emoji(":picture e509:",                 "E509"),
            new Emoji(":pipe109:",                      "E50A"),
            new Emoji(":JP flag:",                      "E50B"),
            new Emoji(":USA flag:",                     "E50C"),
            new Emoji(":FR flag:",                      "E50D"),
            new Emoji(":DE flag:",                      "E50E"),
            new Emoji(":IT flag:",                      "E50F"),
            new Emoji(":UK flag:",                      "E510"),
            new Emoji(":SP flag:",                      "E511"),
            new Emoji(":RU flag:",                      "E512"),
            new Emoji(":CN flag:",                      "E513"),
            new Emoji(":KR flag:",                      "E514"),
            new Emoji(":boy1:",                         "E515"),
            new Emoji(":boy2:",                         "E516"),
            new Emoji(":boy3:",                         "E517"),
            new Emoji(":grandpa:",                      "E518"),
            new Emoji(":grandma:",                      "E519"),
            new Emoji(":baby:",                         "E51A"),
            new Emoji(":helmet man:",                   "E51B"),
            new Emoji(":princess:",                     "E51C"),
            new Emoji(":Statue of Liberty:",            "E51D"),
            new Emoji(":royal guard:",                  "E51E"),
            new Emoji(":flamenco dancer:",              "E51F"),
            new Emoji(":dolphin picture:",              "E520"),
            new Emoji(":pidgeon picture:",              "E521"),
            new Emoji(":fish picture:",                 "E522"),
            new Emoji(":chicken picture:",              "E523"),
            new Emoji(":mouse picture:",                "E524"),
            new Emoji(":caterpillar picture:",          "E525"),
            new Emoji(":elephant picture:",             "E526"),
            new Emoji(":koala picture:",                "E527"),
            new Emoji(":monkey picture:",               "E528"),
            new Emoji(":ram picture:",                  "E529"),
            new Emoji(":dog picture:",                  "E52A"),
            new Emoji(":cow picture:",                  "E52B"),
            new Emoji(":rabbit picture:",               "E52C"),
            new Emoji(":snake picture:",                "E52D"),
            new Emoji(":hen picture:",                  "E52E"),
            new Emoji(":boar picture:",                 "E52F"),
            new Emoji(":dromedary picture:",            "E530"),
            new Emoji(":frog picture:",                 "E531"),
            new Emoji(":a:",                            "E532"),
            new Emoji(":b:",                            "E533"),
            new Emoji(":ab:",                           "E534"),
            new Emoji(":o:",                            "E535"),
            new Emoji(":footprints:",                   "E536"),
            new Emoji(":tm:",                           "E537")
        };

        public string Code;
        public string Codepoint;

        /// <summary>
        /// The emoji as a string. A four-digit code point is converted as one character, anything
        /// else (the five-digit entries such as "1F0CF") through the multi-byte conversion.
        /// </summary>
        public string Char
        {
            get
            {
                // Relies on every entry in the list having four or five hex digits; the length
                // alone decides which conversion is used.
                if (Codepoint.Length == 4)
                    return Unicode.FromCodePoint(Codepoint);
                else
                    return Unicode.FromMultiByteCodePoint(Codepoint);
            }
        }

        public Emoji(string code, string codepoint)
        {
            Code = code;
            // Stored upper-cased so image file names built from it match the upper-case names
            // produced in GetImagePath(string, int), and so GetString's lookup finds it.
            Codepoint = codepoint.ToUpper();
        }

        public string GetImagePath(int size = 20)
        {
            return GetImagePathFromCodePoint(Codepoint, size);
        }

        public string GetImageURL(int size = 20)
        {
            return GetImageURLFromCodePoint(Codepoint, size);
        }

        /// <summary>
        /// Throws if the image file for this size is missing, since the Bitmap constructor requires
        /// an existing image file. The caller owns the returned Bitmap and must dispose it.
        /// </summary>
        public Bitmap GetBitmap(int size = 20)
        {
            string path = GetImagePath(size);

            return new Bitmap(path);
        }

        /// <summary>
        /// Returns the shared list itself, so a caller that adds or removes entries changes lookups
        /// for the whole program.
        /// </summary>
        public static List<Emoji> GetList()
        {
            return EmojiList;
        }

        /// <summary>
        /// Exact, case-sensitive lookup of a typed code. Returns the first match in list order, so
        /// for a code listed twice (such as ":sun:" or ":heart:") only the earlier code point is
        /// ever returned; null when no entry matches.
        /// </summary>
        public static string GetCodePoint(string code)
        {
            foreach (Emoji e in EmojiList)
                if (e.Code.Equals(code))
                    return e.Codepoint;

            return null;
        }

        /// <summary>
        /// Case-insensitive reverse lookup from code point to typed code; null when the code point
        /// is not in the list.
        /// </summary>
        public static string GetString(string codepoint)
        {
            foreach (Emoji e in EmojiList)
                if (e.Codepoint.Equals(codepoint, StringComparison.InvariantCultureIgnoreCase))
                    return e.Code;

            return null;
        }

        public static string GetImagePath(string emoji, int size = 20)
        {
            // The character is turned back into hex and upper-cased so the file name matches how
            // code points are stored, e.g. U+E415 gives "E415".
            string codepoint = Unicode.ToCodePoint(emoji).ToUpper();

            return GetImagePathFromCodePoint(codepoint, size);
        }

        public static string GetImagePathFromCodePoint(string codepoint, int size = 20)
        {
            // Images are expected at emoji/<size>/<CODEPOINT>.png under the executable's folder,
            // e.g. emoji\20\E415.png for the default size. The file is not checked for existence.
            return Path.Combine(PATH, Convert.ToString(size), codepoint + ".png");
        }

        public static string GetImageURL(string emoji, int size = 20)
        {
            // The path is absolute because PATH is built from the executable location, so Uri
            // accepts it and yields a file URI usable in an img src.
            Uri uri = new Uri(GetImagePath(emoji, size));

            return uri.AbsoluteUri;
        }

        public static string GetImageURLFromCodePoint(string codepoint, int size = 20)
        {
            Uri uri = new Uri(GetImagePathFromCodePoint(codepoint, size));

            return uri.AbsoluteUri;
        }

        /// <summary>
        /// Turns emoji characters in a message into HTML img tags pointing at the 20-pixel images.
        /// Private-use characters are handled first by regex, then four-byte sequences by scanning
        /// the encoded bytes. No HTML escaping is done on the rest of the text.
        /// </summary>
        public static string Emojify(string str)
        {
            // Only single UTF-16 characters from U+E001 to U+E537 are matched here; code points
            // above U+FFFF take two UTF-16 units and are handled by the byte scan below instead.
            MatchCollection mc = Regex.Matches(str, REGEX);

            // Replace changes every occurrence of the matched character, so a character that
            // appears several times is fully rewritten on its first match and the later matches
            // find nothing to replace.
            foreach(Match me in mc)
                str = str.Replace(me.Value, "<img src=\"" + Emoji.GetImageURL(me.Value, 20) + "\" />");

            // This second pass works on the bytes of the already rewritten string, so the img tags
            // added above are in the byte array too; they are plain ASCII and only the four-byte
            // sequences recognised by Unicode.ToMultiByteCodePoint are touched.
            byte[] bytes = Wassapi.Encoding.GetBytes(str);
            // Stops four bytes short of the end, so every window passed to
            // Unicode.ToMultiByteCodePoint has room for a four-byte sequence, and a zero-, one-,
            // two- or three-byte string skips the loop entirely. The last possible start index is
            // never tried: for a 10-byte string i runs 0..6 and never reaches 6... wait it reaches
            // 6, but not index 6 of a 10-byte array is bytes.Length - 4, which this loop never
            // gets to, so a four-byte sequence that ends exactly at the last byte is left as text.
            for (int i = 0; i < bytes.Length - 3; i++)
            {
                string codepoint = Unicode.ToMultiByteCodePoint(bytes, i);
                if (codepoint != null)
                {
                    // Rebuilds the four-byte sequence as text so it can be matched in str; this
                    // assumes the same Wassapi.Encoding produced the bytes, and the replace
                    // changes str but not the byte array, so later indices still refer to the
                    // original bytes.
                    string emoji = Wassapi.Encoding.GetString(bytes, i, 4);
                    // Replace swaps every occurrence at once, so when the same emoji appears again
                    // later in the byte array its later match finds nothing left to replace and
                    // costs only a scan.
                    str = str.Replace(emoji, "<img src=\"" + Emoji.GetImageURLFromCodePoint(codepoint, 20) + "\" />");
                }
            }

            return str;
        }

        /// <summary>
        /// Replaces every typed code with its emoji character, in list order. Because codes are
        /// replaced in list order, a code that is a substring of a later one, or one that appears
        /// twice in the list, is replaced by the first entry that contains it; for example
        /// ":dragon:" always becomes the character of 1F409 and never of 1F432.
        /// </summary>
        public static string Unemojify(string str)
        {
            // Each entry's Char is recomputed on every pass, so this runs the code point
            // conversion once per list entry for every call, even when no code is present.
            foreach (Emoji e in EmojiList)
                str = str.Replace(e.Code, e.Char);

            return str;
        }
    }
}
