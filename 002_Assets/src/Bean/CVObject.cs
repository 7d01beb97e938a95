/*
 * Lists object categories as an enum whose members take implicit values from their order, starting
 * with target at 0 and person at 1.
 */
namespace RenvaLia.Bean
{
    public enum CVObject
    {
        target, person, bicycle, car, motorcycle, airplane, bus, train,
        /// <summary>
        /// The underscore-named members hold places in the numbering, so removing one shifts every
        /// later value; fire_hydrant is 11, ___2 is 12 and stop_sign is 13.
        /// </summary>
        truck, boat, traffic_light, fire_hydrant,___2, stop_sign, parking_meter, bench,
        bird, cat, dog, horse, sheep, cow, elephant, bear, zebra, giraffe, ___33, 
        backpack, umbrella, ___393,____22, handbag, tie,
        suitcase, frisbee, skis, snowboard, sports_ball, kite, baseball_bat, baseball_glove,
        skateboard, surfboard, tennis_racket, bottle, ___3, wine_glass, cup, fork, knife, spoon,
        bowl, banana, apple, sandwich, orange, broccoli, carrot, hot_dog, pizza, donut, cake, chair,
        couch, potted_plant, bed, _3, dining_table,___4,___56, toilet, ___89, tv, laptop, mouse, remote, keyboard,
        cell_phone, microwave, oven, toaster, sink, refrigerator,___859, book,
        clock, vase, scissors, teddy_bear, hair_drier, toothbrush
    }
}
