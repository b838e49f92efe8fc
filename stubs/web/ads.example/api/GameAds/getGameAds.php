[{"image":"https://ads.example/images/promo.png","pkg":"com.example.zombiesurvival.freeactiongames"}]
