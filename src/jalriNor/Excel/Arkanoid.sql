INSERT INTO Building (id,intID,hp,power,skill_point,unlock) VALUES
('wall_01',1,1,0,1,1),
('wall_02',2,2,0,1,1),
('wall_03',3,3,0,1,1),
('wall_04',4,4,0,2,1),
('wall_05',5,5,0,2,1),
('wall_06',6,6,0,2,1),
('wall_07',7,8,0,2,0),
('wall_08',8,10,0,3,0),
('wall_09',9,12,0,3,0),
('wall_10',10,15,0,3,0),
('wall_11',11,20,0,3,0),
('tower_magic_01',12,10,2,4,0),
('tower_magic_02',13,15,3,5,0),
('tower_heal_01',14,12,1,4,0),
('tower_heal_02',15,18,2,5,0),
('tower_item_01',16,8,0,4,1),
('tower_item_02',17,12,0,5,0),
('tower_speed_01',18,10,5,4,0),
('tower_speed_02',19,15,8,5,0),
('base_01',20,20,0,6,1),
('collector_01',21,30,0,6,0);
INSERT INTO BallInfo (id,lv,name,damage,initial_speed,speed_raise,max_speed,unlock) VALUES
('ball_01',1,'Stone Ball',1,30,'0.5',45,1),
('ball_02',2,'Iron Ball',2,32,'0.5',48,0),
('ball_03',3,'Fire Ball',3,34,'0.6',52,0),
('ball_04',4,'Ice Ball',4,36,'0.7',56,0),
('ball_05',5,'Star Ball',6,38,'0.8',60,0);
INSERT INTO ProduceInfo (id,count,time,startTime) VALUES
('ball_01',0,60,''),
('ball_02',0,120,''),
('ball_03',0,300,''),
('ball_04',0,600,''),
('ball_05',0,1200,'');
INSERT INTO ChallengeInfo (id,id_order,is_locked,map_info,reward,reward_complete,skill_point,star1_get,star2_get,star3_get,first_start,first_complete) VALUES
('challenge_01',1,0,'ArkanoidMap,Warm Up,Team,A2h3h4h5h6h7h8h9hahbhchdhehfhghhh2g3g4g5g6g7g8g9gagbgcgdgegfggghg,B2f3f4f5f6f7f8f9fafbfcfdfefffgfhf,T8e',0,0,20,0,0,0,1,1),
('challenge_02',2,1,'ArkanoidMap,Brick Wall,Team,A1g2g3g4g5g6g7g8g9gagbgcgdgegfggghgig,B1h2h3h4h5h6h7h8h9hahbhchdhehfhghhhih,C1i2i3i4i5i6i7i8i9iaibicidieifigihiii,T3eee',0,0,20,0,0,0,1,1),
('challenge_03',3,1,'ArkanoidMap,Gem Mine,Team,A2c3c4c5c6c7c8c9cacbcccdcecfcgchc,B2i3i4i5i6i7icidieifigihi2h7hchhh2g7gcghg2f7fcfhf2e3e4e5e6e7ecedeeefegehe,U4geg',30,5,25,0,0,0,1,1),
('challenge_04',4,1,'ArkanoidMap,Item Tower,Team,C2i3i4i5i6i7i8i9iaibicidieifigihi2hhh2ghg2fhf2e3e4e5e6e7e8ebecedeeefegehe,D2c3c4c5c6c7c8c9cacbcccdcecfcgchc,P6gdg,T9d',0,0,25,0,0,0,1,1),
('challenge_05',5,1,'ArkanoidMap,Speed Trap,Team,D1e2e3e4e5e6e7e8e9eaebecedeeefegeheie3c5c7c9cbcdcfchc,E1i2i3i4i5i6i7i8i9iaibicidieifigihiii1hih1gig1fif,R4geg,U9g',40,5,30,0,0,0,1,1),
('challenge_06',6,1,'ArkanoidMap,Magnet Field,Team,F2e3e4e5e6e7e8e9eaebecedeeefegehe2c5c8cbcechc,G2i3i4i5i6i7i8i9iaibicidieifigihi2hhh2ghg2fhf,L5geg,N9g',0,0,30,0,0,0,1,1),
('challenge_07',7,1,'ArkanoidMap,Fortress,Team,H4f5f6f7f8fbfcfdfefff4efe4d5d6d7d8dbdcdddedfd,I0j1j2j3j4j5j6j7j8j9jajbjcjdjejfjgjhjijjj0iji0hjh0gjg0fjf0eje0djd0cjc0b1b2b3b4b5b6bdbebfbgbhbibjb,O4heh,Q9c,Tee,U9h',60,8,40,0,0,0,1,1),
('challenge_08',8,1,'ArkanoidMap,Last Stand,Team,I496989b9d9f9,J0e1e2e3e4e5e6e7ecedeeefegeheieje0djd0cjc0b1b2b3b6b7b8b9babbbcbdbgbhbibjb,K0j1j2j3j4j5j6j7j8j9jajbjcjdjejfjgjhjijjj0iji0hjh0gjg0fjf,M4geg,S9d,T9g,U9i',80,10,40,0,0,0,1,1);
INSERT INTO Skill (id,name,type,description,lv,price,price_type,time) VALUES
('skill_01','Bomb',1,'The ball blasts the bricks around it.',1,80,'gem',0),
('skill_02','MultiBalls',2,'The ball splits into three.',1,120,'gem',10),
('skill_03','Smash',3,'The ball smashes through bricks.',1,150,'gem',5),
('skill_04','Flash',4,'The ball flashes across the board.',1,60,'gem',3);
INSERT INTO ItemInfo (ID,name,icon,count,count_limit,tips,unlock_condition,price,price_count) VALUES
('tutorial','Tutorial','',0,1,'','','',0),
('ball_01_unlock','Unlock ball 1','ball_icon1',0,1,'Unlock this ball.','','gem',0),
('ball_02_unlock','Unlock ball 2','ball_icon2',0,1,'Unlock this ball.','','gem',100),
('ball_03_unlock','Unlock ball 3','ball_icon3',0,1,'Unlock this ball.','','gem',200),
('ball_04_unlock','Unlock ball 4','ball_icon4',0,1,'Unlock this ball.','','gem',400),
('ball_05_unlock','Unlock ball 5','ball_icon5',0,1,'Unlock this ball.','','gem',800),
('ball_01','Ball 1','ball_icon1',0,99,'Build one ball of level 1.','','gem',2),
('ball_02','Ball 2','ball_icon2',0,99,'Build one ball of level 2.','','gem',4),
('ball_03','Ball 3','ball_icon3',0,99,'Build one ball of level 3.','','gem',6),
('ball_04','Ball 4','ball_icon4',0,99,'Build one ball of level 4.','','gem',8),
('ball_05','Ball 5','ball_icon5',0,99,'Build one ball of level 5.','','gem',12),
('skill_01','Bomb','skill_01',0,1,'Unlock the skill.','','gem',80),
('skill_02','MultiBalls','skill_02',0,1,'Unlock the skill.','','gem',120),
('skill_03','Smash','skill_03',0,1,'Unlock the skill.','','gem',150),
('skill_04','Flash','skill_04',0,1,'Unlock the skill.','','gem',60),
('wall_07','wall_07','wall_07',0,1,'Unlock this building.','','gem',120),
('wall_08','wall_08','wall_08',0,1,'Unlock this building.','','gem',130),
('wall_09','wall_09','wall_09',0,1,'Unlock this building.','','gem',140),
('wall_10','wall_10','wall_10',0,1,'Unlock this building.','','gem',150),
('wall_11','wall_11','wall_11',0,1,'Unlock this building.','','gem',160),
('tower_magic_01','tower_magic_01','tower_magic_01',0,1,'Unlock this building.','','gem',170),
('tower_magic_02','tower_magic_02','tower_magic_02',0,1,'Unlock this building.','','gem',180),
('tower_heal_01','tower_heal_01','tower_heal_01',0,1,'Unlock this building.','','gem',190),
('tower_heal_02','tower_heal_02','tower_heal_02',0,1,'Unlock this building.','','gem',200),
('tower_item_02','tower_item_02','tower_item_02',0,1,'Unlock this building.','','gem',220),
('tower_speed_01','tower_speed_01','tower_speed_01',0,1,'Unlock this building.','','gem',230),
('tower_speed_02','tower_speed_02','tower_speed_02',0,1,'Unlock this building.','','gem',240),
('collector_01','collector_01','collector_01',0,1,'Unlock this building.','','gem',260);
INSERT INTO Golds (id,price_dollars,count,icon,adfree) VALUES
('Golds_01','$0.99',100,'gem1',0),
('Golds_02','$4.99',550,'gem2',1),
('Golds_03','$9.99',1200,'gem3',1),
('Golds_04','$19.99',2500,'gem4',1),
('Golds_05','$49.99',6500,'gem5',1),
('Golds_06','$99.99',14000,'gem6',1);
INSERT INTO LtoInfo (key,name,description,time,type,price,price_count,discount,trigger,start_time,is_bought,triggered,icon) VALUES
('double_gem','Double Gems','Every gem you collect counts twice.',48,0,'USD',4.99,'50% OFF','main','',0,0,'double_gem'),
('new_bee','Starter Pack','500 gems and 10 Fire Balls.',24,0,'USD',1.99,'80% OFF','first_ball','',0,0,'new_bee'),
('gem_special_sale','Gem Sale','1500 gems at a special price.',24,0,'USD',2.99,'60% OFF','stars','',0,0,'gem_special_sale'),
('full_blocks','Full Blocks','Unlock every wall block.',24,1,'GEM',300,'25% OFF','editor','',0,0,'full_blocks');
INSERT INTO RewardInfo (ID,key,item_id,item_count) VALUES
('reward_01','double_gem','double_gem',1),
('reward_02','new_bee','gem',500),
('reward_03','new_bee','ball_03',10),
('reward_04','gem_special_sale','gem',1500),
('reward_05','full_blocks','wall_07',1),
('reward_06','full_blocks','wall_08',1),
('reward_07','full_blocks','wall_09',1),
('reward_08','full_blocks','wall_10',1),
('reward_09','full_blocks','wall_11',1);
INSERT INTO StarReward (ID,item_id,item_count,star_count) VALUES
('star_01','skill_02',1,3),
('star_02','ball_02_unlock',1,6),
('star_03','wall_07',1,10),
('star_04','tower_speed_01',1,15),
('star_05','tower_magic_01',1,20),
('star_06','ball_03_unlock',1,24);
INSERT INTO DailyRewardInfo (id,name,icon,reward_count,claimed) VALUES
('daily_01','Day1','gem2',10,0),
('daily_02','Day2','gem2',20,0),
('daily_03','Day3','gem2',30,0),
('daily_04','Day4','gem2',40,0),
('daily_05','Day5','gem2',50,0),
('daily_06','Day6','gem2',60,0),
('daily_07','Day7','gem2',100,0);
INSERT INTO CooldownPrice (id,cooldown_max,gem_count) VALUES
('cooldown_01',60,2),
('cooldown_02',300,5),
('cooldown_03',900,10),
('cooldown_04',1800,15),
('cooldown_05',3600,25),
('cooldown_06',86400,50);
